/*
 * Keeps one persistent manager that initialises SA_Singleton<AndroidAdMobController> for
 * interstitials, subscribes to its events and tracks in AdLoaded whether an ad is ready.
 * LoadInterstitial and ShowInterstitial first check IsInited; if the controller isn't inited they
 * only call Init again and return, so that call loads or shows nothing. The handlers set AdLoaded
 * true on load and false on open, close or failed load.
 */
using UnityEngine;

public class AdmobManager: MonoBehaviour {
	
	[SerializeField]
	const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
	[HideInInspector]
	public bool AdLoaded = false;

	static AdmobManager m_Instance = null;

	/// <summary>
	/// Returns the cached manager, else one found in the scene, else a copy of the AdmobManager
	/// prefab loaded from Resources, and caches it in m_Instance.
	/// </summary>
	public static AdmobManager instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(AdmobManager)) as AdmobManager;
				if (m_Instance == null)
				{
					AdmobManager prefab = Resources.Load("AdmobManager", typeof(AdmobManager)) as AdmobManager;
					m_Instance = Object.Instantiate(prefab) as AdmobManager;
				}
			}
			return m_Instance;
		}
	}

	void Start() {
		Debug.Log ("Admob Start");
		// Keeps this object, and with it the event subscriptions below, alive across scene loads.
		DontDestroyOnLoad(this);

		SA_Singleton<AndroidAdMobController>.instance.Init(MY_INTERSTISIALS_AD_UNIT_ID);

		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLoaded += OnInterstisialsLoaded;
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialOpened += OnInterstisialsOpen;
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialClosed += OnInterstisialsClosed;
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialFailedLoading += OnInterstisialsFailedLoading;
	}

	public void LoadInterstitial() {
		if(!SA_Singleton<AndroidAdMobController>.instance.IsInited) {
			//AD system has never been initialized or, just in case, an init didn't succeed earlier
			SA_Singleton<AndroidAdMobController>.instance.Init(MY_INTERSTISIALS_AD_UNIT_ID);
			return;
		}

		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
	}
	
	public void ShowInterstitial() {
		if(! SA_Singleton<AndroidAdMobController>.instance.IsInited) {
			//AD system has never been initialized or, just in case, an init didn't succeed earlier
			SA_Singleton<AndroidAdMobController>.instance.Init(MY_INTERSTISIALS_AD_UNIT_ID);
			return;
		}

		// The flag is read through instance, so the cached manager's state decides whether an ad
		// is shown.
		if (AdmobManager.instance.AdLoaded) {
			SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
		}
	}

	void OnInterstisialsLoaded() {
		AdmobManager.instance.AdLoaded = true;
	}

	void OnInterstisialsOpen() {
		AdmobManager.instance.AdLoaded = false;
	}

	void OnInterstisialsClosed() {
		AdmobManager.instance.AdLoaded = false;
	}

	void OnInterstisialsFailedLoading () { 
		AdmobManager.instance.AdLoaded = false;
	}

}
