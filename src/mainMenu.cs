/*
 * Runs the main menu scene: a timed loading overlay, ad banners and interstitials, the quit, info
 * and country panels, and a sound toggle. Start resets the time scale and reads PlayerPrefs to
 * decide between showing the country panel or a banner tagged "main". It then initialises both ad
 * libraries and subscribes AdClose. Update counts down a six-second timer, filling the loading bar
 * and trying for interstitials while it runs, and copies GuiManager.soundOffbool into the sound
 * icons every frame. Button handlers remove the "main" banner when a panel opens and show it again
 * when that panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using admob;



public class mainMenu : MonoBehaviour {
 
	public GameObject Loading;

	//Quit Panel
	public GameObject quitPanel;

	public GameObject rmoveadButton;
	public GameObject counterPanel;
	public GameObject infoPanel;
	public GameObject moreGames;
	public GameObject soundOn;
	public GameObject soundOff;


	float timer;
	bool loadingAdAllowed;


	public Image LoadingBar;

	void Start () {

		

		Time.timeScale = 1;
		loadingAdAllowed = true;
		timer = 6;
		LoadingBar.fillAmount = 0;

	


		// Country is 21 until SelectCountry picks one.
		if (PlayerPrefs.GetInt("CounterSelected") != 1)
			PlayerPrefs.SetInt("Country",21);

		if (PlayerPrefs.GetInt("ads") == 1) {

			rmoveadButton.SetActive (false);
		
		}


		if (PlayerPrefs.GetInt("CounterSelected") != 1) {

			counterPanel.SetActive (true);
		} else if (PlayerPrefs.GetInt ("CounterSelected") == 1) {

			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT,0,"main");
			counterPanel.SetActive(false);
		}


		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();
		StartApp.StartAppWrapper.showSplash();

		Admob.Instance().initAdmob("ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID", "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID");
		Admob.Instance().loadInterstitial();
		Admob.Instance().interstitialEventHandler += AdClose;
		// Clears any banners still shown under these tags; this class itself only ever shows the
		// "main" banner.
		Admob.Instance().removeBanner ("fail2");
		Admob.Instance().removeBanner ("complete");
		Admob.Instance ().removeBanner ("pause");
	}
	
	void Update () {

		timer -= Time.deltaTime;
		
		
		

		if (!GuiManager.soundOffbool) {
			
			soundOff.SetActive (false);
			soundOn.SetActive (true);
		} else {
			
			soundOff.SetActive (true);
			soundOn.SetActive (false);
		}

		if (timer > 0) {



			// The bar gains .17 per second, so after the six-second timer it reaches about 1.0 (6
			// × .17 = 1.02).
			LoadingBar.fillAmount +=  .17f * Time.deltaTime;
			Loading.SetActive(true);

			// loadingAdAllowed limits this path to one interstitial per scene load; ads set to 1
			// suppresses all of them.
			if (loadingAdAllowed && PlayerPrefs.GetInt ("ads") != 1) {

				if (Admob.Instance ().isInterstitialReady ()) {
					Admob.Instance ().showInterstitial ();
					loadingAdAllowed = false;
				}
			}


			// A second interstitial path, raised through GuiManager.mainadd; the flag is cleared
			// only once an ad has actually been shown, and only while the timer runs.
			if (GuiManager.mainadd && PlayerPrefs.GetInt("ads") !=1) {
				if (Admob.Instance ().isInterstitialReady ()) {
					Admob.Instance ().showInterstitial ();
					GuiManager.mainadd = false;
				}
			}

		}

		if(timer<=0){
			Loading.SetActive(false);

		}


		if (Input.GetKey (KeyCode.Escape)) {

			Admob.Instance ().removeBanner ("main");

			quitPanel.SetActive (true);


		}

	
	}




	public void Play()
	{

		Admob.Instance().removeBanner ("main");
		// The one-second delay lets the banner removal happen before LevelSelection replaces this
		// scene.
		Invoke("LoadPlay",1);
	}

	void LoadPlay(){

		Application.LoadLevel ("LevelSelection");

	}


	//Callbacks to handle events

	void AdClose(string eventName, string msg)
	{
		
		Admob a = Admob.Instance();
		if(eventName == AdmobEvent.onAdClosed)
		{
			// A negative timer hides the loading overlay on the next Update and stops both
			// interstitial checks.
			timer = -1;

			a.loadInterstitial();
		}
	}

	void OnDestroy(){
		// The handler sits on the shared Admob instance, so it must be detached when this menu is
		// destroyed.
		Admob.Instance().interstitialEventHandler -= AdClose;
	}
	public void Yes(){
		Application.Quit ();

	}

	public void No(){
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT,0,"main");
		quitPanel.SetActive (false);
	}



	public void SelectCountry(int CounteryNum){
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT,0,"main");
		PlayerPrefs.SetInt("Country",CounteryNum);
		PlayerPrefs.SetInt("CounterSelected",1);
		counterPanel.SetActive (false);
	}


	public void SelectCountries(){
		Admob.Instance().removeBanner ("main");
		counterPanel.SetActive (true);
	}





	public void RemoveInfo(){
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_RIGHT,0,"main");
		infoPanel.SetActive (false);
	}

	public void ShowInfo(){
		Admob.Instance().removeBanner ("main");
		infoPanel.SetActive (true);
	}

	public void ShowMoreGames(){
		Admob.Instance().removeBanner ("main");
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");

	}


	public void RateUs(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.parkinggame");
	}

	public void PrivacyPolicy(){
		Application.OpenURL ("https://studio.example/p/privacy-policy.html");
	}
	public void sound(){

		// AudioListener.pause silences all audio globally; GuiManager.soundOffbool keeps the icons
		// in Update consistent.
		if (!AudioListener.pause) {
			
			AudioListener.pause = true; 
			soundOn.SetActive (false);
			soundOff.SetActive (true);
			GuiManager.soundOffbool = true;

		} else if(AudioListener.pause) {
			

			AudioListener.pause = false; 
			soundOff.SetActive (false);
			soundOn.SetActive (true);
			GuiManager.soundOffbool = false;

		}

	}
}
