using UnityEngine;

/// <summary>
///   <para>This text will be displayed on the GUI</para>
/// </summary>
public class SampleInfo : MonoBehaviour {
	
	//The OnGUI method is the method used to build a Graphical user interface
	void OnGUI () {
		//This line will create a label with the caption in parameters
		GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		//This Line starts a new Grouping horizontal, everything between the the horizontal beginning and the horizontal ending command is in the same line on the screen
		GUILayout.BeginHorizontal();
		// Everything from BeginHorizontal until EndHorizontal is laid out on one row, so this text
		// and the button below sit side by side. The pair must stay balanced, or the GUILayout
		// groups will not match up.
		GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
		//With this line you can create a clickable button with a label inside
		if (GUILayout.Button("http://itween.pixelplacement.com"))
			//if the player hit on the button this method will open the browser to the iTween page
			Application.OpenURL("http://itween.pixelplacement.com");
		//This line ends the current Group of objects
		GUILayout.EndHorizontal();
	}
}
