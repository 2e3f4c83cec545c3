using UnityEngine;
using System.Collections;

public class FireMissile : MonoBehaviour {


	

	public static bool hit = false;

	

	public Transform Target;
	public float distance;
	public float firingAngle = 45.0f;
	public float gravity = 9.8f;
	public GameObject Effect;



	public GameObject missile;

	public GameObject OtherCam;

	public GameObject LaunchButton;

	public Transform Projectile;
	private Transform myTransform;

	public static bool fail;

	public AudioClip shootSound;
	private AudioSource source;

	void Awake()
	{
		
			source = GetComponent<AudioSource>();
		
		myTransform = transform;
	}
	// Use this for initialization
	void Start () {
		missile = Projectile.gameObject;
		
	}
	
	// Update is called once per frame
	void Update () {

		distance = Vector3.Distance (Projectile.transform.position, Target.transform.position);

		// Within 15 units counts as a hit; between 15 and 20 sets fail, which GuiManager reads.
		if (distance <= 15) {
		
			Effect.SetActive(true);
			hit = true;
			Destroy(missile);
			// The flight and these checks end with the missile.
			StopAllCoroutines();
			enabled = false;
		} 
		else if (distance <= 20) {
			
			fail = true;
		} 

	}

	/// <summary>
	/// Plays the sound after 1 s and launches at 1.5 s; the camera switch follows 6 s after the
	/// sound.
	/// </summary>
	IEnumerator SimulateProjectile()
	{
		Invoke ("startsound",1);


		yield return new WaitForSeconds(1.5f);
		// Move projectile to the position of throwing object + add some offset if needed.
		Projectile.position = myTransform.position + new Vector3(0, 0.0f, 0);
		
		// Calculate distance to target
		float target_Distance = Vector3.Distance(Projectile.position, Target.position);
		
		// Calculate the velocity needed to throw the object to the target at specified angle.
		float projectile_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);
		
		// Extract the X  Y componenent of the velocity
		float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
		// At 45°, g 9.8 and 98 units, v² = 960.4, v ≈ 31, Vx ≈ 21.9 and the flight lasts about 4.5
		// s.
		float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);
		
		// Calculate flight time.
		float flightDuration = target_Distance / Vx;
		
		// Rotate projectile to face the target.
		Projectile.rotation = Quaternion.LookRotation(Target.position - Projectile.position);
		
		

		float elapse_time = 0;
		while (elapse_time < flightDuration)
		{
			// Translate runs in the projectile's local space, which was just turned to face the
			// target, so Z carries Vx and Y carries the falling vertical speed.
			Projectile.Translate(0, (Vy - (gravity * elapse_time)) * Time.deltaTime, Vx * Time.deltaTime);
			
			elapse_time += Time.deltaTime;

			yield return null;
		}
	}

	public void LaunchMissile()
	{

		StartCoroutine (SimulateProjectile ());
		LaunchButton.SetActive (false);
		
	}

	void startsound()
	{
		source.PlayOneShot(shootSound);
		Invoke ("CamChange",6);
	}


	void CamChange()
	{
		OtherCam.SetActive (true);
	}
}
