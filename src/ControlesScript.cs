/*
 * Keeps the driving UI in step with three static flags: ended (set by StartingController), Reverse
 * and handBreakon. Button handlers flip the flags and swap images, and Update turns them into
 * effects every frame: a blinking red light while reversing, and a frozen or free Launcher
 * rigidbody. Setting ended makes the next Update restore the forward, handbrake-off layout once
 * and then clear the flag.
 */
using UnityEngine;


public class ControlesScript : MonoBehaviour {

	public static bool handBreakon;
	
	public static bool Reverse = false;
	public GameObject reverseImg;
	public GameObject forwardImg;
	
	public GameObject RedLight;

	public GameObject accelator;
	public GameObject reversepadal;
	public GameObject handBreakOn;
	public GameObject HandBreakOff;


	public GameObject Launcher;

	public GameObject LauncheButton;
	private float timer;


	public GameObject[] UiControles;

	public static bool ended;

	public AudioClip shootSound;
	private AudioSource source;

	void Awake()
	{
		source = GetComponent<AudioSource>();

	}
	// Use this for initialization
	void Start () {
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
				

	}
	
	// Update is called once per frame
	void Update () {

		if (ended)
		{
			foreach(GameObject g in UiControles)
			{
				g.SetActive(true);
			}
			LauncheButton.SetActive(false);
			Reverse = false;
			handBreakon = false;
			reverseImg.SetActive(false);
			forwardImg.SetActive(true);
			RedLight.SetActive(false);
			accelator.gameObject.SetActive(true);
			handBreakOn.SetActive(false);
			HandBreakOff.SetActive(true);
			reversepadal.gameObject.SetActive(false);
			ended = false;
		}
		if (Reverse == true) {
		
			// The timer is not cleared when reverse is left, so the next reverse resumes
			// mid-cycle.
			timer += Time.deltaTime;
			
			// Blink cycle: the light is off for the first 0.5 s, turns on at 0.5 s and stays on
			// through 1.2 s, then it is hidden and the timer restarts.
			if ((timer <= 1f) && (timer >= 0.5f)) {
				ShowReversing();			
			}


			if (timer >1.2f) {

				HideReversing();
				timer =0;
			
			}
		}
		if (Reverse == false) {
		
			RedLight.SetActive(false);
		}

		// The constraints are rewritten every frame from the flag, so setting handBreakon alone is
		// enough.
		if (handBreakon == true) {
		
			Launcher.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
		if (handBreakon == false)
		{
			Launcher.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}
	}


	public void Reversing()
	{
	

		forwardImg.SetActive (true);
		reverseImg.SetActive (false);
		accelator.SetActive (true);
		reversepadal.SetActive (false);
		Reverse = false;

	}

	/// <summary>
	/// Despite its name, this enters reverse, and Reversing leaves it.
	/// </summary>
	public void Forwarding()
	{

		source.PlayOneShot(shootSound);
		reverseImg.SetActive (true);
		forwardImg.SetActive (false);
	
		accelator.SetActive (false);
		reversepadal.SetActive (true);
		Reverse = true;
		
	}




	void ShowReversing()
	{
	
		RedLight.SetActive (true);
	}

	void HideReversing()
	{
		RedLight.SetActive (false);
	}


	public void BreakMar()
	{
		handBreakOn.SetActive (false);
		HandBreakOff.SetActive (true);
		handBreakon = false;
	}


	public void startkr()
	{
		handBreakOn.SetActive (true);
		HandBreakOff.SetActive (false);
		handBreakon = true;
		
	}
}
