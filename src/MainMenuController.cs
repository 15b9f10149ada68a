/*
 * Runs the main menu. Awake loads preferences and language and starts an analytics session, and
 * Start locks landscape and restores the saved sound setting. The button handlers toggle sound or
 * load the tutorial or game scene.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	public GoogleAnalyticsV3 googleAnalytics;
	public GameObject loadingObj;
	public LanguageController languageController;
	public PlayerPreferences playerPrefereces;
	public AudioSource audioSource;
	public AudioSource audioSource2;
	public AudioClip bark;
	public GameObject soundOnButton;
	public GameObject soundOffButton;
	private bool _musicOn = true;
	void Start () {
		Screen.orientation = ScreenOrientation.Landscape;
		Screen.autorotateToLandscapeLeft = true;
		// GetInt returns 0 for a missing key, so sound stays on unless it was turned off earlier.
		if (PlayerPrefs.GetInt ("menu_sounds_off") == 1) {
			MusicOn(false);
		}else{
			MusicOn(true);
		}
	}

	void Awake()
	{
		playerPrefereces.Set ();
		languageController.Set ();
		googleAnalytics.StartSession ();
		googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("Main Menu"));
	}

	private void MusicOn(bool set)
	{
		_musicOn = set;
		if (set) {
			audioSource.volume = 1.0f;
			audioSource2.volume = 1.0f;
			// Only the opposite button is visible: while sound plays, the off button shows.
			soundOnButton.SetActive(false);
			soundOffButton.SetActive(true);
		} else {
			audioSource.volume = 0.0f;
			audioSource2.volume = 0.0f;
			soundOnButton.SetActive(true);
			soundOffButton.SetActive(false);
		}
	}

	public void SetMusicOn(bool set)
	{
		if (set) {
			PlayerPrefs.SetInt ("menu_sounds_off", 0);
		} else {
			PlayerPrefs.SetInt ("menu_sounds_off", 1);
		}
		MusicOn (set);
	}
	
	public void Training()
	{
		loadingObj.SetActive (true);
		googleAnalytics.LogEvent("Main Menu", "Play", "Tutorial", 1);
		Application.LoadLevel(2);
	}

	public void Zombies()
	{
		audioSource.Stop ();
		// The music source is stopped first so the bark plays alone before scene 1 loads.
		audioSource.PlayOneShot (bark);
		loadingObj.SetActive (true);
		Application.LoadLevel(1);
	}

	public void Quit()
	{
		googleAnalytics.StopSession ();
		Application.Quit ();
	}

	void Update () {
	}
}
