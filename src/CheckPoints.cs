/*
 * Each frame, when arrowScript is set, turns this object toward the checkPoints transform, easing
 * the turn with a Slerp.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour {

	public Transform checkPoints;
	
	
	public int currentIndex;

	public GameObject car;

	public bool arrowScript;
	// Use this for initialization
	void Start () {
	
		currentIndex = 0;
	}
	
	void FixedUpdate () {
	

	}
	void Update()
	{

		car = GameObject.FindGameObjectWithTag("Player");
		float distance = Vector3.Distance (checkPoints.transform.position, car.transform.position);

		

			
			if(arrowScript)
			{
				Quaternion rotation = Quaternion.LookRotation(checkPoints.position - transform.position);

				// Slerp clamps the factor at 1, so at 50 fps or slower the turn snaps, and at 100
				// fps it goes halfway.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 50);

			}


	}
}
