/*
 * Plays the Door-tagged object's animation once, when the Player-tagged object first comes within
 * 20 units of it.
 */
using UnityEngine;

public class DoorAnim : MonoBehaviour {
	public GameObject truck;
	public GameObject door;
	public float Distance;
	bool opened;
	// Use this for initialization
	void Start () {
		truck = GameObject.FindGameObjectWithTag("Player");
		door = GameObject.FindGameObjectWithTag("Door");
	}
	
	// Update is called once per frame
	void Update () {
		Distance = Vector3.Distance(truck.transform.position, door.transform.position);

		if(Distance <= 20 && !opened) {
			door.GetComponent<Animation>().Play("DoorAnim");
			// Latching stops the animation restarting every frame while the truck stays in range.
			opened = true;
		}
	}
}
