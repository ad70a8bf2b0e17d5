using UnityEngine;
using System.Collections;

public class MoveSample : MonoBehaviour {
	//Example of the MoveBy and MoveTo methods
	void Start(){
		//Basic MoveBy/MoveTo usage takes 3 arguments: item to be moved, amount to move and optional Hashtable params
		//just call iTween.MoveBy/MoveTo as many times as you need - multiple tweens are allowed
		
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
