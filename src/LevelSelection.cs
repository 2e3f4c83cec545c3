/*
 * Drives the level-selection screen. On start it shows the "levels" banner, removes the banners
 * named "fail2", "complete" and "pause", applies the sound setting and posts the stored score.
 * Every frame it shows or hides nine lock objects from the completion keys that LaunchMissile
 * writes. Each level button removes the banner, sets the mission text and records its number, and
 * some also report an achievement. Select then loads the scene for that number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class LevelSelection : MonoBehaviour {

	public GameObject lock1;
	public GameObject lock2;
	public GameObject lock3;
	public GameObject lock4;
	public GameObject lock5;
	public GameObject lock6;
	public GameObject lock7;
	public GameObject lock8;
	public GameObject lock9;
	public GameObject unLockLevelsButton;
	/// <summary>
	/// This stays 0 until a LevelN method runs, so calling Select first would load "Level0".
	/// </summary>
	private int no;

	public Text MissionText;


	void Start () {
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, "levels");
		// GetInt returns 0 for a missing key, so the button stays visible until "Levels" is stored
		// as exactly 1.
		if (PlayerPrefs.GetInt ("Levels") == 1) {
			unLockLevelsButton.SetActive (false);
		}
		// Pausing the AudioListener silences all audio in the scene, based on the static flag
		// GuiManager keeps.
		if (GuiManager.soundOffbool == true) {
			AudioListener.pause = true;
		} else {
			AudioListener.pause = false;
		}

		// The score is read from the stored "Score" key; postScore sends it only when the local
		// user is authenticated.
		postScore (PlayerPrefs.GetInt ("Score"));

		admob.Admob.Instance ().removeBanner ("fail2");
		admob.Admob.Instance ().removeBanner ("complete");
		admob.Admob.Instance ().removeBanner ("pause");

	}

	void Update(){

		// A key that was never written reads as 0, so the lock shows. Because this check runs
		// every frame, a key written while the screen is open takes effect without a reload.
		if (PlayerPrefs.GetInt ("one") == 1) {
			lock1.SetActive(false);
		}else{
			lock1.SetActive(true);
		}
		
		
		if (PlayerPrefs.GetInt ("two") == 1) {
			lock2.SetActive(false);
		}else{
			lock2.SetActive(true);
		}
		
		
		if (PlayerPrefs.GetInt ("three") == 1) {
			lock3.SetActive(false);
		}else{
			lock3.SetActive(true);
		}
		
		
		if (PlayerPrefs.GetInt ("four") == 1) {
			lock4.SetActive(false);
		}else{
			lock4.SetActive(true);
		}
		
		
		if (PlayerPrefs.GetInt ("five") == 1) {
			lock5.SetActive(false);
		}else{
			lock5.SetActive(true);
		}


		if (PlayerPrefs.GetInt ("six") == 1) {
			lock6.SetActive(false);
		}else{
			lock6.SetActive(true);
		}
		
		
		if (PlayerPrefs.GetInt ("seven") == 1) {
			lock7.SetActive(false);
		}else{
			lock7.SetActive(true);
		}
		
		
		if (PlayerPrefs.GetInt ("eight") == 1) {
			lock8.SetActive(false);
		}else{
			lock8.SetActive(true);
		}
		
		
		if (PlayerPrefs.GetInt ("nine") == 1) {
			lock9.SetActive(false);
		}else{
			lock9.SetActive(true);
		}
	}
	
	public void Level1(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy secret meeting place...";
		no = 1;
	}

	public void Level2(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy secret meeting place...";
		no = 2;
	}

	public void Level3(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy Gun ships...";

		// This reports the achievement as fully complete (100) and ignores the result in the empty
		// callback.
		Social.ReportProgress ("CgkIu8f40vIFEAIQAA", 100.0f, (bool success) => {
		});
		no = 3;
	}

	public void Level4(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy secret meeting place...";
		no = 4;
	}

	public void Level5(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy secret Base Camp and Jets ...";

		Social.ReportProgress ("CgkIu8f40vIFEAIQAQ", 100.0f, (bool success) => {
		});

		no = 5;
	}

	public void Level6(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy secret meeting place...";

		Social.ReportProgress ("CgkIu8f40vIFEAIQAg", 100.0f, (bool success) => {
		});
		no = 6;
	}

	public void Level7(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy secret Base Camp and Jets ...";
		no = 7;
	}

	public void Level8(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy secret Base Camp and Jets ...";

		Social.ReportProgress ("CgkIu8f40vIFEAIQAw", 100.0f, (bool success) => {
		});
		no = 8;
	}

	public void Level9(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy secret Base Camp and Jets ...";
		no = 9;
	}

	/// <summary>
	/// This sets no to 10, so Select loads "Level10", even though Update checks only nine
	/// completion keys.
	/// </summary>
	public void Level10(){
		admob.Admob.Instance ().removeBanner ("levels");
		MissionText.text = "Move to join the convey and launch missile to destroy the enemy secret Base Camp and Jets ...";

		Social.ReportProgress ("CgkIu8f40vIFEAIQBA", 100.0f, (bool success) => {
		});

		no = 10;
	}


	/// <summary>
	/// The scene name is built from no. For example, after Level5 sets no to 5, this loads
	/// "Level5".
	/// </summary>
	public void Select(){
		Application.LoadLevel ("Level"+no);
	}
	
	public void MainMenu(){
		admob.Admob.Instance ().removeBanner ("levels");
		Application.LoadLevel ("MainMenu");
	}
	
	/// <summary>
	/// Nothing happens if the local user is not authenticated. Otherwise the result of the report
	/// is only logged, and a failed post is not retried.
	/// </summary>
	public void postScore (int score){
		if (Social.localUser.authenticated == true) {
			Social.ReportScore (score, "CgkIu8f40vIFEAIQBQ", (bool success) => {
				if (success) {
					Debug.Log ("Score post Success");
				} else {
					Debug.Log ("Score post Failed");
				}
			});
		}
	}
}
