// Stand-in for the ad plugin (SA_Singleton, AndroidAdMobController), not the plugin: no ad network.
// Init marks the controller inited, a load reports loaded at once, a show reports opened then closed.
using System;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new() {
	static T _instance;

	// The scene's T, else a new one kept across scene loads.
	public static T instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null) {
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {
	public bool IsInited;
	public Action OnInterstitialLoaded = delegate {}, OnInterstitialOpened = delegate {}, OnInterstitialClosed = delegate {}, OnInterstitialFailedLoading = delegate {};

	public void Init(string adUnitId) { IsInited = true; }
	public void LoadInterstitialAd() { OnInterstitialLoaded(); }
	public void ShowInterstitialAd() {
		OnInterstitialOpened();
		OnInterstitialClosed();
	}
}
