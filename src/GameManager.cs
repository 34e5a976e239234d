using UnityEngine;

public class GameManager : MonoBehaviour {

	public int CurrentLevel;
	public int NbLevel;
	public int[] UnlockedLevels;
	public int[] LevelStars;
	public bool forWeb;
	public int NbGamePlayed;
	public string GameState;

	static GameManager m_Instance;

	// The scene's GameManager, which keeps itself across scene loads.
	public static GameManager instance {
		get {
			if (m_Instance == null)
				m_Instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			return m_Instance;
		}
	}

	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	public void UpdateNbGamePlayed () {
		NbGamePlayed++;
	}

	// Asks for an interstitial when none is loaded.
	public void CheckLoadingAd () {
		if (!AdmobManager.instance.AdLoaded)
			AdmobManager.instance.LoadInterstitial();
	}

	public void ChangeGameState (string state) {
		GameState = state;
		Application.LoadLevel(state);
	}
}
