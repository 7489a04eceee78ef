using UnityEngine;

/// <summary>
///   <para>This class shows you the properties that can be created through a hash and some of the expected values</para>
/// </summary>
public class MoveSample : MonoBehaviour{
	
	//The Start method will be called before the first frame update
    void Start()
    {
        //In this example we are using the Hash method of moving the gameObject along x axis by 2
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
    }	
}
