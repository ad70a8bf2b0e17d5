using UnityEngine;

public class breakLights_Custom : MonoBehaviour {

    RCC_CarControllerV3 carController;
    private GameObject brakeLights;
	// Use this for initialization
	void Start () {
		carController = GetComponentInParent<RCC_CarControllerV3>();
		brakeLights = this.gameObject;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Brake input above 0.35 lights the lamps; lighter braking leaves them off.
		if (carController.brakeInput > 0.35)
            brakeLights.GetComponent<MeshRenderer>().enabled = true;
        else
            brakeLights.GetComponent<MeshRenderer>().enabled = false;
	}
}
