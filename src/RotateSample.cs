using UnityEngine;

/// <summary>
///   <para>This is an example of Rotating an object around its istance axis.</para>
/// </summary>
public class RotateSample : MonoBehaviour{
	
	//The Start method will be called before the first frame update
    void Start()
    {
        //In this example we are using the Hash method to rotate an object  by a 0.25 value.
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
    }	
}
