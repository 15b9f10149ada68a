/*
 * Runs the death screen: it fills in the run's stats, then, while active, fades its background
 * toward black, showing an ad once and then the try-again button. Dead runs only once until Reset,
 * which also hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathPanel : MonoBehaviour {
	public Text headLine;
	public Image bgColor;
	public GameController game;
	private float alpha;
	private bool dead;
	private bool adShown;
	private Color dark = new Color(0,0,0,1);
	public GameObject tryAgainBtn;
	public TranslateText killsTxt;
	public TranslateText evadesTxt;
	public TranslateText distanceTxt;
	public TranslateText maxPointsTxt;

	void Update()
	{
		// Each frame, Lerp closes 0.2*deltaTime of the remaining gap, so alpha rises quickly at
		// first and slows near 1.
		bgColor.color = Color.Lerp (bgColor.color, dark, Time.deltaTime * 0.2f);
		// adShown makes the ad fire only once per death, even though alpha stays above 0.4 on
		// later frames.
		if(bgColor.color.a >= 0.4f && !adShown){
			game.ShowAd();
			adShown = true;
		}
		if(bgColor.color.a >= 0.5f){
			tryAgainBtn.SetActive(true);
		}
	}

	public void Reset()
	{
		adShown = false;
		dead = false;
		Color newColor = new Color(bgColor.color.r,bgColor.color.g,bgColor.color.b,0);
		bgColor.color = newColor;
		tryAgainBtn.SetActive (false);
		gameObject.SetActive (false);
	}

	public void Dead(int kills, int evades, int distance, int points)
	{
		if (!dead) {
			// Each line is the translated label, a colon and the number.
			killsTxt.txt.text = game.languageController.TranslateString ("Killed")+":" + kills.ToString ();
			evadesTxt.txt.text = game.languageController.TranslateString ("Evaded")+":" + evades.ToString ();
			distanceTxt.txt.text = game.languageController.TranslateString ("Distance")+":" + distance.ToString ();
			maxPointsTxt.txt.text = game.languageController.TranslateString ("Points")+":" + points.ToString ();
			maxPointsTxt.UpdateTranslationVerbose();
			dead = true;
			Color newColor = new Color(bgColor.color.r,bgColor.color.g,bgColor.color.b,0);
			bgColor.color = newColor;
			adShown = false;
			tryAgainBtn.SetActive (false);
			game.ads.ShowBanner(true);
		}
	}
}
