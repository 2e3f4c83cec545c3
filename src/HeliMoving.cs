using UnityEngine;

public class HeliMoving : MonoBehaviour
{
	/// <summary>
	/// Must hold at least one waypoint, or indexing in Update throws.
	/// </summary>
	public Transform[] wayPoints;
	private int currentIndex;
	private float distance;

    // Use this for initialization
    void Start()
    {
		currentIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
		// Measured before this frame's move, so arrival checks the previous position.
		distance = Vector3.Distance (transform.position, wayPoints [currentIndex].position);

		transform.LookAt (wayPoints [currentIndex].transform);

		transform.position = Vector3.MoveTowards (transform.position, wayPoints [currentIndex].position, 5 * Time.deltaTime);

		// Within 2 units counts as arrival; the index then wraps so the route loops forever.
		if (distance <= 2) {
			currentIndex++;
			if (currentIndex >= wayPoints.Length) {
				currentIndex = 0;
			}
		}
    }
}
