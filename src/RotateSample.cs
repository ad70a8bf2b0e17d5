using UnityEngine;

public class RotateSample : MonoBehaviour {
	
	void Start(){
		//this sample just shows the RotateBy method
		//this is the same syntax as the Rotate methods: x,y,z are floats that represent how much you wish to move and speed, time or delay are optional
		
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
