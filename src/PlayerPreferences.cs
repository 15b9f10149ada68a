/*
 * Loads the language and view settings from PlayerPrefs and picks a language from the system
 * language when none is stored yet.
 */
using UnityEngine;


public class PlayerPreferences : MonoBehaviour {

	
	public int pref_language;
	public int pref_top_view=1;

    private void Awake() {
        // GetInt returns 0 for a missing key, so this replaces the field's initial value of 1 with
        // 0 on first run.
        pref_top_view = PlayerPrefs.GetInt("pref_top_view");

        pref_language = PlayerPrefs.GetInt("pref_language");
        // 0 means unset; Spanish maps to 2, and English and every other language map to 1.
        if (pref_language == 0) {
            if (Application.systemLanguage == SystemLanguage.English) {
                pref_language = 1;
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish) {
                pref_language = 2;
            }
            else {
                pref_language = 1;
            }
            PlayerPrefs.SetInt("pref_language", pref_language);
        }
    }
	
	public void Set(){
        Awake();
	}
	
    /// <summary>
    /// Writes storage only; the fields keep their old values until Set() reloads them.
    /// </summary>
    public void Set(string key, int value) {
        PlayerPrefs.SetInt(key, value);
    }
}
