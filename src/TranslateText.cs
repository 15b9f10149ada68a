/*
 * On Start, replaces the Text's current string with the language controller's translation of it,
 * using the current text as the key; the Text is taken from this object if none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateText : MonoBehaviour {

	public Text txt;
	public LanguageController languageController;

	void Awake ()
	{
		if (txt == null) {
			txt = GetComponent<Text> ();
		}
	}

	void Start ()
	{
		UpdateTranslationVerbose ();
	}

	public void UpdateTranslationVerbose ()
	{
		txt.text = languageController.TranslateString (txt.text);
	}
}
