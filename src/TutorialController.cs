/*
 * Runs a step-by-step tutorial in which each step shows one object from tutorialStepsObjs. Update
 * checks the current step's goal, such as moving, a given arm action, jumping, or opening the perk
 * panel, and sets nextStep. A countdown from timeout then calls Next. EvalButtons refreshes the
 * buttons.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {
	public int step;
	public GameObject[] tutorialStepsObjs;
	public GameObject nextButton;
	public GameObject prevButton;
	public GameObject finishedButton;
	public GameController game;
	private float loopTime;
	public GameObject handUpDefault;
	public GameObject handPointDefault;
	public GameObject handPointChop;
	public GameObject handPointSwing;
	public GameObject handPointSwingUp;
	private bool nextStep;
	private float timeout = 0.5f;

	/// <summary>
	/// Starting goes through Prev, which returns to step 0 and sets a 2-second delay.
	/// </summary>
	public void StartTutorial()
	{
		Prev();
	}

	public void Finish()
	{
		nextButton.SetActive (false);
		prevButton.SetActive (false);
		finishedButton.SetActive (false);
		gameObject.SetActive (false);
	}

	public void Next()
	{
		timeout = 0.75f;
		// At the last step, Next only refreshes the buttons.
		if (step < tutorialStepsObjs.Length - 1) {
			tutorialStepsObjs[step].SetActive(false);
			step++;
			tutorialStepsObjs[step].SetActive(true);
		}
		EvalButtons ();
	}

	void EvalButtons()
	{
		if (step > 0) {
			prevButton.SetActive (true);
		} else {
			prevButton.SetActive (false);
		}
		if (step < (tutorialStepsObjs.Length - 1)) {
			nextButton.SetActive (true);
			finishedButton.SetActive(false);
		} else {
			finishedButton.SetActive(true);
			nextButton.SetActive (false);
		}
	}

	void Update()
	{
		loopTime += Time.deltaTime;
		// loopTime cycles through one second and drives the hand animations below.
		if (loopTime > 1) {
			loopTime = 0;
		}
		if (step == 0) {
			if (game.speed.x > 0.03f || game.speed.x < -0.03f) {
				nextStep = true;
			}
		}
		if (step == 1) {
			if (game.speed.magnitude > 0.25f) {
				nextStep = true;
			}
		}
		if (step == 2) {
			// For the first 0.2 s of each second the raised hand shows, then the pointing hand.
			if (loopTime < 0.2f) {
				if(!handUpDefault.activeInHierarchy){
					handUpDefault.SetActive(true);
				}
				if(handPointDefault.activeInHierarchy){
					handPointDefault.SetActive(false);
				}
			}else{
				if(handUpDefault.activeInHierarchy){
					handUpDefault.SetActive(false);
				}
				if(!handPointDefault.activeInHierarchy){
					handPointDefault.SetActive(true);
				}
			}
			// lastUsed values 0 to 3 are the arm actions that steps 2 to 5 wait for.
			if (game.player.leftArm.lastUsed == 0 || game.player.rightArm.lastUsed == 0) {
				nextStep = true;
			}
		}
		if (step == 3) {
			// The hand snaps back to its start, then eases 100 units away for the rest of the
			// second.
			if(loopTime <= 0.1f){
				handPointChop.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
			}else{
				handPointChop.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(handPointChop.GetComponent<RectTransform>().anchoredPosition,new Vector2(0,-100),Time.deltaTime*5);
			}
			if (game.player.leftArm.lastUsed == 1 || game.player.rightArm.lastUsed == 1) {
				nextStep = true;
			}
		}
		if (step == 4) {
			if(loopTime <= 0.1f){
				handPointSwing.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
			}else{
				handPointSwing.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(handPointSwing.GetComponent<RectTransform>().anchoredPosition,new Vector2(-100,0),Time.deltaTime*5);
			}
			if (game.player.leftArm.lastUsed == 2 || game.player.rightArm.lastUsed == 2) {
				nextStep = true;
			}
		}
		if (step == 5) {
			if(loopTime <= 0.1f){
				handPointSwingUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
			}else{
				handPointSwingUp.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(handPointSwingUp.GetComponent<RectTransform>().anchoredPosition,new Vector2(0,100),Time.deltaTime*5);
			}
			if (game.player.leftArm.lastUsed == 3 || game.player.rightArm.lastUsed == 3) {
				nextStep = true;
			}
		}
		// Step 6 sets no goal, so it advances only through the buttons.
		if (step == 6) {
		}
		if (step == 7) {
			// This guard sets the 5-second wait only once. Without it, timeout would be reset to 5
			// every frame and never reach 0.
			if (!nextStep) {
				timeout = 5;
				nextStep = true;
			}
		}
		if (step == 8) {
			if (!game.player._canJump) {
				nextStep = true;
				// Steps 8 to 12 advance almost at once after their condition is met.
				timeout = 0.01f;
			}
		}
		if (step == 9) {
			if (game.player.perkPanel.IsActive()) {
				nextStep = true;
				timeout = 0.01f;
			}
		}
		if (step == 10) {
			if (!game.player.perkPanel.IsActive()) {
				nextStep = true;
				timeout = 0.01f;
			}
		}
		if (step == 11) {
			if (game.player._inspecting) {
				nextStep = true;
				timeout = 0.01f;
			}
		}
		if (step == 12) {
			if (!game.player._inspecting) {
				nextStep = true;
				timeout = 0.01f;
			}
		}
		if (nextStep) {
			timeout-=Time.deltaTime;
			// Once it fires, timeout and nextStep are reset so the next step starts with a
			// 0.75-second delay.
			if (timeout <= 0 && nextStep){
				timeout = 0.75f;
				nextStep = false;
				Next();
			}
		}
	}

	public void Prev()
	{
		timeout = 2f;
		// Prev jumps straight back to step 0 rather than one step back.
		if (step > 0) {
			tutorialStepsObjs[step].SetActive(false);
			step = 0;
			tutorialStepsObjs[step].SetActive(true);
		}
		EvalButtons ();
	}
}
