using UnityEngine;

public class MissileSound : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// GetButtonDown is true only on the frame Fire1 is first pressed.
		if (Input.GetButtonDown("Fire1") ) {
		
		}
	}
}
