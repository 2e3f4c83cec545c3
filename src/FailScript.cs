/*
 * Each frame shows soundOn or soundOff to match GuiManager.soundOffbool, and raises the static
 * killIt flag when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class FailScript : MonoBehaviour {

    public static bool killIt = false;
    public GameObject soundOff;
    public GameObject soundOn;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        if (!GuiManager.soundOffbool) {

            soundOff.SetActive(false);
            soundOn.SetActive(true);
        } else {

            soundOff.SetActive(true);
            soundOn.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider col) {

        if (col.tag == "Player") {

            // This script never clears the flag.
            killIt = true;
        }
    }

}
