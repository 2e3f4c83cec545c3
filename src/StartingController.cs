/*
 * Plays the intro camera flight, then hands control to gameplay. Start hides the UI and the
 * gameplay camera. Action re-enables them, turns on ControlesScript and GuiManager, sets
 * ControlesScript.ended to reset the controls, and disables this component.
 */
using UnityEngine;

public class StartingController : MonoBehaviour {
	
	
	public GameObject[] uiElements;
	
	public GameObject skipButton;
	
	
	public GameObject rccCamera;
	public GameObject animCamera;
	
	
	public GameObject baseCamp;
	public GameObject TargetText;
	public GameObject ScriptsManager;
	
	
	public float distance;
	
	private bool skipAnim;
	
	// Use this for initialization
	void Start () {
		
		Time.timeScale = 1;
		rccCamera.GetComponent<Camera>().enabled = false;
		skipAnim = false;
		
		
		foreach (GameObject go in uiElements)
		{
			
			go.SetActive(false);
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
		distance = Vector3.Distance(animCamera.transform.position, baseCamp.transform.position);
		// Within 30 units of baseCamp the intro ends 15 s later through one pending Invoke. From
		// then on a skip press has no effect, since the skip branch runs only farther out.
		if (distance <= 30)
		{
			TargetText.SetActive(true);
			
			if (!IsInvoking("Action"))
				Invoke("Action",15);
		}
		
		else if (skipAnim)
		{
			
			
			Action();
			
		}
		
		
		
		
		
		
		
		
	}
	
	void Action()
	{
		
		TargetText.SetActive(false);
		animCamera.SetActive(false);
		rccCamera.GetComponent<Camera>().enabled = true;
		
		
		
		
		
		ScriptsManager.GetComponent<ControlesScript>().enabled = true;
		
		ScriptsManager.GetComponent<GuiManager>().enabled = true;
		
		ControlesScript.ended = true;
		skipButton.SetActive(false);
		skipAnim = false;
		ScriptsManager.GetComponent<StartingController>().enabled = false;
		
		
	}
	
	
	
	public void onSkipClicked()
	{
		skipAnim = true;
	}
}
