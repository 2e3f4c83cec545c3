using UnityEngine;

public class SoliderMovement : MonoBehaviour {

	public Transform[] wayPoints;
	private float speed = 2.5f;
	public int currentIndex ;
	// Use this for initialization
	void Start () {
		currentIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Within 1 unit of the current waypoint, the soldier moves on to the next one.
		float distance = Vector3.Distance(this.transform.position,wayPoints[currentIndex].position);
		if(distance <= 1)
			currentIndex++;
		// The index wraps to 0 once it passes the last waypoint.
		if(currentIndex >= wayPoints.Length)
		{
		currentIndex = 0;
		}
		this.transform.LookAt(wayPoints[currentIndex].transform);
		this.transform.position = Vector3.MoveTowards(this.transform.position,wayPoints[currentIndex].transform.position, speed * Time.deltaTime);
	}
}
