/*
 * Translates phrases to Spanish when language is 2. Set reads the saved language, which is 0 when
 * none is stored, and loads the key=value table only once; lines without '=' or starting with it
 * are skipped, and a later key overwrites an earlier one.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageController : MonoBehaviour {

	public int language = 1;
	private Dictionary<string, string> spanish;

	public void Set ()
	{
		language = PlayerPrefs.GetInt ("pref_language");
		if (spanish == null) {
			spanish = new Dictionary<string, string> ();
			TextAsset table = Resources.Load<TextAsset> ("spanish");
			foreach (string line in table.text.Split ('\n')) {
				int eq = line.IndexOf ('=');
				if (eq > 0) {
					spanish [line.Substring (0, eq)] = line.Substring (eq + 1).TrimEnd ('\r');
				}
			}
		}
	}

	public string TranslateString (string phrase)
	{
		// Language starts at 1, so before Set the check on language keeps the unloaded table from
		// being read.
		if (language == 2 && spanish.ContainsKey (phrase)) {
			return spanish [phrase];
		}
		return phrase;
	}
}
