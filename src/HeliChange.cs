using UnityEngine;

/// <summary>
/// Helicopters stay hidden until a Player-tagged collider enters this trigger, and are never hidden
/// again.
/// </summary>
public class HeliChange : MonoBehaviour {


	public GameObject[] helis;
	// Use this for initialization
	void Start () {
		foreach (GameObject a in helis) {
			a.SetActive (false);		
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			foreach (GameObject a in helis) {
				a.SetActive (true);		
			}
		}
	}
}
