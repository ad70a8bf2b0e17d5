/*
 * Spins this object about its local z axis at simpleRotation degrees per second.
 */
using UnityEngine;

public class SimpleRotate_Handler : MonoBehaviour {

	public float simpleRotation;

	private void LateUpdate(){

		transform.Rotate (0, 0, Time.deltaTime * simpleRotation);
	}


}
