/*
 * Runs the missile-launch finish of a level. When a collider tagged "Player" enters this trigger,
 * it disables the listed controls, plays the holder animation and freezes the player's rigidbody.
 * Five seconds later it switches cameras, shows the effect and fire button, and enables
 * FireMissile. It then sets a flag that makes Update store the current level's completion key,
 * which the level-selection screen reads.
 */
using UnityEngine;

public class LaunchMissile : MonoBehaviour {

	public GameObject holder;
	public GameObject scripts;
	public GameObject missle;

	public GameObject rccCam;
	public GameObject animCam;

	public GameObject effect;

	public GameObject FireButton;

	public Transform basecamp;

	public GameObject[] controles;

	/// <summary>
	/// Only StartAction sets this, and nothing here clears it, so the key is written again on every
	/// frame after that.
	/// </summary>
	private bool complete;

	void Start(){
		FireButton.SetActive (false);
	}

	void Update(){
		if (complete == true) {

			if (Application.loadedLevelName == "Level1") {
				PlayerPrefs.SetInt ("one", 1);
			}
			if (Application.loadedLevelName == "Level2") {
				PlayerPrefs.SetInt ("two", 1);
			}
			if (Application.loadedLevelName == "Level3") {
				PlayerPrefs.SetInt ("three", 1);
			}
			if (Application.loadedLevelName == "Level4") {
				PlayerPrefs.SetInt ("four", 1);
			}
			if (Application.loadedLevelName == "Level5") {
				PlayerPrefs.SetInt ("five", 1);
			}
			if (Application.loadedLevelName == "Level6") {
				PlayerPrefs.SetInt ("six", 1);
			}
			if (Application.loadedLevelName == "Level7") {
				PlayerPrefs.SetInt ("seven", 1);
			}
			if (Application.loadedLevelName == "Level8") {
				PlayerPrefs.SetInt ("eight", 1);
			}
			if (Application.loadedLevelName == "Level9") {
				PlayerPrefs.SetInt ("nine", 1);
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			foreach(GameObject GO in controles){
				GO.SetActive(false);
			}
			holder.GetComponent<Animation>().Play("RocketHolder");
			scripts.GetComponent<ControlesScript>().enabled = false;
			// Freezing position and rotation together stops physics from moving the player's
			// rigidbody; nothing in this class releases it.
			col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;

			// Invoke finds the method by its name string, so renaming StartAction would stop the
			// launch without a compile error.
			Invoke("StartAction", 5F);

		}
	}

	void StartAction(){
		rccCam.SetActive(false);
		animCam.SetActive(true);
		effect.SetActive (true);
		FireButton.SetActive (true);
		complete = true;
		missle.GetComponent<FireMissile> ().enabled = true;

	}
}
