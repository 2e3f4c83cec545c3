/*
 * Runs a level's HUD, end panels and ads. Start restores the mute state, unfreezes time, starts a
 * six-second loading screen, shows the gameplay banner and prepares the Admob, Heyzap, Unity Ads
 * and StartApp interstitials. Update drains the time bar and turns FireMissile.fail into a delayed
 * ShowComplete. On timeout or FailScript.killIt it shows the fail panel and freezes time. The
 * button handlers swap Admob banners, which are removed by the same names they were shown under.
 */
using UnityEngine;
using UnityEngine.UI;
using admob;
using UnityEngine.Advertisements;
using Heyzap;
using StartApp;
public class GuiManager : MonoBehaviour {



	public GameObject LevelComplete;

	public GameObject LevelFail;

	public GameObject PausePanel;

	public GameObject loading;

	public GameObject missile;

	public GameObject soundOn;
	public GameObject soundOff;

	[SerializeField]
	private float speed;
	[SerializeField]
	private float currentTime;
	private float timerLoading;
	public Image TimeBar;
	public Image loadingBar;

	public AudioClip shootSound;
	private AudioSource source;

	private bool loadingAdAllowed;
	private bool completeAdAllowed;
	private bool failAdAllowed;
	private bool pauseAdAllowed;

	public Texture[] MissileTexture;
	private int countryIndex;

	/// <summary>
	/// This is static, so the mute choice outlives scene reloads and Start reapplies it to
	/// AudioListener.
	/// </summary>
	public static bool soundOffbool;

	public static bool mainadd;
	void Awake()
	{
		countryIndex = PlayerPrefs.GetInt("Country");
		source = GetComponent<AudioSource>();

	}
	// Use this for initialization
	void Start () {

	
		// Each of these allows one interstitial per scene load, for loading, complete, fail and pause.
		loadingAdAllowed = true;
		completeAdAllowed = true;
		failAdAllowed = true;
		pauseAdAllowed = true;

		if(soundOffbool == true)
		{
			AudioListener.pause = true;
		}
		else
		{
			AudioListener.pause = false;
		}
		// timeScale is global and survives scene loads, so without this a restart from the frozen
		// fail or pause screen would stay frozen.
		Time.timeScale=1;
		// This is six seconds at the fill rate of 0.17 per second in Update: 6 × 0.17 = 1.02,
		// which is a full bar.
		timerLoading =6;
		loadingBar.fillAmount = 0;
		loading.SetActive (true);
		
		Admob.Instance ().showBannerRelative (AdSize.Banner,AdPosition.BOTTOM_CENTER,0,"gamePlay");
		
		Admob.Instance ().initAdmob ("YOUR_ADMOB_BANNER_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		Admob.Instance ().loadInterstitial ();
		// Paired with the removal in OnDestroy, so a destroyed GuiManager is not left subscribed
		// to interstitial events.
		Admob.Instance().interstitialEventHandler += AdClose;

		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.Fetch();

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		

		StartAppWrapper.init();
		StartAppWrapper.loadAd();
		
		
	}
	
	// Update is called once per frame
	void Update () {

		// PlayerPrefs.GetInt gives 0 when Country is unset, which picks the first texture; the
		// stored index must lie within MissileTexture.
		missile.GetComponent<Renderer>().material.mainTexture = MissileTexture[countryIndex];

		// fail stays true until ShowComplete clears it three seconds later; one ShowComplete is
		// queued for it.
		if (FireMissile.fail == true && !IsInvoking("ShowComplete")) {
				
				// ShowComplete then adds 100 to the saved Score and shows the complete panel.
				Invoke("ShowComplete", 3);
				source.PlayOneShot(shootSound);
		}


		speed -= Time.deltaTime;
		// Example: with speed and currentTime both starting at 60, 15 s of play leaves speed at
		// 45, so the bar reads 0.75; at speed 0 the fail branch below fires.
		TimeBar.fillAmount = speed / currentTime;

		// The fail freezes time, so this runs once, and once more only after a Resume.
		if ((speed <= 0 || FailScript.killIt) && Time.timeScale > 0) {
				
				LevelFail.SetActive (true);
				FailScript.killIt = false;
			Admob.Instance ().removeBanner("gamePlay");
			Admob.Instance ().showBannerRelative (AdSize.MediumRectangle,AdPosition.BOTTOM_LEFT,0,"fail2");
				// A stored ads value of 1 turns interstitials off. Networks are tried as Admob,
				// Heyzap, Unity Ads, then StartApp. The StartApp branch runs whenever the others
				// are not ready, so the gate closes either way.
				if (failAdAllowed && PlayerPrefs.GetInt("ads")!= 1){
					
					
					if(Admob.Instance().isInterstitialReady()){
						Admob.Instance().showInterstitial(); 
						failAdAllowed = false;
					}
					
					else if(HZInterstitialAd.IsAvailable())
					{
						HZInterstitialAd.Show();
						HZInterstitialAd.Fetch();
						failAdAllowed = false;
					}
					else if (Advertisement.IsReady()) { 
						
						Advertisement.Show();   
						failAdAllowed = false;
						
					}
					else{
						StartAppWrapper.showAd();
						StartAppWrapper.loadAd();
						failAdAllowed = false;
					}
				}
				
				// With timeScale at 0, deltaTime is 0, so speed and the loading timer stop
				// counting.
				Time.timeScale =0;
				
		}

		timerLoading -= Time.deltaTime;

		if (timerLoading >0 ) {
			
			loadingBar.fillAmount += 0.17f * Time.deltaTime;
			// Only Admob is tried here; if its interstitial is not ready, the check repeats every
			// frame until it is, or until the loading time ends.
			if (loadingAdAllowed && PlayerPrefs.GetInt("ads")!= 1) {
				
				if(Admob.Instance().isInterstitialReady()){
					Admob.Instance().showInterstitial();  
					loadingAdAllowed = false;
				}

				
			}
		}
		if (timerLoading <=0) {
			
			loading.SetActive(false);

		}
		
		if (Input.GetKeyDown( KeyCode.Escape)) {
			Pause();
		}

	}

	void ShowComplete()
	{
		int a = PlayerPrefs.GetInt ("Score");
		a += 100;
		PlayerPrefs.SetInt ("Score", a);

		LevelComplete.SetActive (true);
		// Pushes the time-out 1000 s away, so the fail branch does not follow the completion.
		speed = 1000;
		currentTime = 1000;
		FireMissile.fail = false;
		if (completeAdAllowed && PlayerPrefs.GetInt("ads")!= 1) {

				Admob.Instance ().removeBanner ("gamePlay");
				Admob.Instance ().showBannerRelative (AdSize.MediumRectangle,AdPosition.BOTTOM_LEFT, 0, "complete");


	

				// Unlike the fail path, Unity Ads is tried before Heyzap here.
				if(Admob.Instance().isInterstitialReady()){
						Admob.Instance().showInterstitial(); 
						completeAdAllowed = false;
							}
		
				else if (Advertisement.IsReady ()) { 
								
							Advertisement.Show ();   
							completeAdAllowed =false;
							
				}
				
				else if(HZInterstitialAd.IsAvailable())
				{
							HZInterstitialAd.Show();
							HZInterstitialAd.Fetch();
							completeAdAllowed = false;
				}
				else{
					StartAppWrapper.showAd();
					StartAppWrapper.loadAd();
					completeAdAllowed = false;
				}	
				
		}
	}


	public void Pause()
	{
		PausePanel.SetActive (true);
		Admob.Instance ().removeBanner ("gamePlay");
		Admob.Instance ().showBannerRelative (AdSize.MediumRectangle, AdPosition.BOTTOM_LEFT, 0, "pause");
		if (pauseAdAllowed && PlayerPrefs.GetInt("ads")!= 1) {
		
			if(Admob.Instance().isInterstitialReady()){
				Admob.Instance().showInterstitial(); 
				pauseAdAllowed = false;
			}
			else if (Advertisement.IsReady ()) { 
				
				Advertisement.Show ();   
				pauseAdAllowed =false;
				
			}
				
			else if(HZInterstitialAd.IsAvailable())
			{
				HZInterstitialAd.Show();
				HZInterstitialAd.Fetch();
				pauseAdAllowed = false;
			}
			else{
				StartAppWrapper.showAd();
				StartAppWrapper.loadAd();
				pauseAdAllowed = false;
			}	
		}
		Time.timeScale =0;
		
	}


	public void Resume()
	{
		Admob.Instance ().showBannerRelative (AdSize.Banner, AdPosition.BOTTOM_CENTER, 0, "gamePlay");
		Admob.Instance ().removeBanner ("pause");
		Time.timeScale =1;
		PausePanel.SetActive (false);
	}



	public void Restart()
	{
		// Removes all four named banners before reloading, whereas Next removes only gamePlay and
		// complete.
		Admob.Instance ().removeBanner ("gamePlay");
		Admob.Instance ().removeBanner ("fail2");
		Admob.Instance ().removeBanner ("complete");
		Admob.Instance ().removeBanner ("pause");
		Application.LoadLevel(Application.loadedLevel);
	}


	public void Next()
	{

		Admob.Instance ().removeBanner ("gamePlay");
		Admob.Instance ().removeBanner ("complete");
	
		Application.LoadLevel ("LevelSelection");
		
	}


	public void MainMenu()
	{
		Admob.Instance ().removeBanner ("gamePlay");
		Admob.Instance ().removeBanner ("fail2");
		Admob.Instance ().removeBanner ("complete");
		Admob.Instance ().removeBanner ("pause");
		mainadd = true;
		Application.LoadLevel ("MainMenu");
		
	}


	void AdClose (string eventName, string msg)
	{   
		Admob a = Admob.Instance ();
		if (eventName == AdmobEvent.onAdClosed) {	      
			// Any closed Admob interstitial sets the loading timer below 0, so the next Update
			// hides the loading screen; a new interstitial is then requested.
			timerLoading = -1;
			a.loadInterstitial ();
		}
	}

	void OnDestroy ()
	{
		Admob.Instance ().interstitialEventHandler -= AdClose;
	}


	/// <summary>
	/// Flips the global AudioListener pause and records it in soundOffbool for later scenes.
	/// </summary>
	public void sound()
	{
		if (AudioListener.pause ==false) {
			AudioListener.pause = true;
			soundOn.SetActive(false);
			soundOff.SetActive(true);
			soundOffbool = true;
		} 
		else 
		{
			AudioListener.pause = false;
			soundOff.SetActive(false);
				soundOn.SetActive(true);
			soundOffbool = false;
		}
	}
}
