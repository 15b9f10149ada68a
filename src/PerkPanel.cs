/*
 * Runs the player's perk drawer. It holds up to six unused perk buttons stacked under baseRect,
 * slides on or off screen, and runs activated perks. Using a button activates its perk through
 * ActivatedPerk and restacks the rest. Each unpaused Update slides the panel, ticks every active
 * perk, then removes those that ended this frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PerkPanel : MonoBehaviour {
	public List<PerkButton> perkButtons = new List<PerkButton>();
	public RectTransform perkButtonPanel;
	public RectTransform baseRect;
	public Text emptyText;
	public GameObject perkButtonPrefab;
	private Vector2 targetPos = new Vector2(0f,-300);
	private float h = 300f;
	public Player player;
	private bool _showing = false;
	private List<ActivatedPerk> activatedPerks = new List<ActivatedPerk>();
	private List<ActivatedPerk> dropActivatedPerks = new List<ActivatedPerk>();
	public GameObject staminaPerkPanel;
	public GameObject invulnerablePerkPanel;
	public GameObject camoPerkPanel;
	public GameObject freezePerkPanel;
	public GameObject repairPerkPanel;
	public GameObject bombPerkPanel;

	public void Awake()
	{
		// h is the screen height divided by the panel's anchored height fraction. For example, a
		// 1080-pixel screen and a panel anchored over 0.5 gives 2160, which is used as the hidden
		// offset.
		float panelHeight = perkButtonPanel.anchorMax.y - perkButtonPanel.anchorMin.y;
		h = Screen.height / panelHeight;
		targetPos = new Vector2(0,-h);
	}

	public bool IsActive()
	{
		return _showing;
	}

	public void ShowPerks(bool set)
	{
		_showing = set;
		// The empty-list message shows whenever no perk buttons are held.
		if(perkButtons.Count == 0){
			emptyText.gameObject.SetActive(true);
		}else{
			emptyText.gameObject.SetActive (false);
		}
		if (set) {
			targetPos.y = 0;
		} else {
			targetPos.y = -h;
		}
	}

	public void GivePerk(Perk randomPerk)
	{
		// Counts 0 through 5 are accepted, so at most six perks are held and any extra perk is
		// dropped.
		if (perkButtons.Count <= 5) {
			GameObject perkObj = (GameObject)Instantiate (perkButtonPrefab);
			perkObj.SetActive (true);
			Vector3 pos = baseRect.position;
			// Each new button sits one button height lower for every button already held.
			pos.y -= baseRect.rect.height * perkButtons.Count;
			RectTransform rect = perkObj.GetComponent<RectTransform> ();
			rect.SetParent (perkButtonPanel);
			rect.anchoredPosition3D = baseRect.anchoredPosition3D;
			rect.anchoredPosition = baseRect.anchoredPosition;
			rect.anchorMax = baseRect.anchorMax;
			rect.anchorMin = baseRect.anchorMin;
			rect.sizeDelta = baseRect.sizeDelta;
			rect.position = pos;
			rect.pivot = baseRect.pivot;
			rect.localScale = new Vector3(1,1,1);
			PerkButton pButton = perkObj.GetComponent<PerkButton>();
			pButton.buttonRect = rect;
			pButton.SetPerk (randomPerk);
			pButton.SetPerkPanel (this);
			perkButtons.Add (pButton);
		}
	}

	private void ArrangeButtons()
	{
		int i = 0;
		foreach (PerkButton pButton in perkButtons) {
			Vector3 pos = baseRect.position;
			pos.y -= baseRect.rect.height * i;
			pButton.buttonRect.position = pos;
			i++;
		}
	}

	public void DisablePerk(ActivatedPerk aPerk)
	{
		// Alpha is reset to 1 so this status panel object is ready for the next activation that
		// uses it.
		aPerk.panelObj.SetActive (false);
		aPerk.img.color = new Color (aPerk.img.color.r, aPerk.img.color.g, aPerk.img.color.b, 1f);
		if (aPerk.perk.PerkID == 1) {
			player._staminaUp = false;
		}
		if (aPerk.perk.PerkID == 2) {
			player._invulnerable = false;
		}
		if (aPerk.perk.PerkID == 3) {
			player._camo = false;
		}
		if (aPerk.perk.PerkID == 4) {
			player.game.SetFrozen(false);
		}
		// Removal is deferred because Update is iterating activatedPerks when this runs, and
		// changing a List during foreach throws.
		dropActivatedPerks.Add (aPerk);
	}

	private void Activate(Perk perk)
	{
		GameObject panel = null;
		if (perk.PerkID == 1) {
			panel = staminaPerkPanel;
		} 
		if (perk.PerkID == 2) {
			panel = invulnerablePerkPanel;
		} 
		if (perk.PerkID == 3) {
			panel = camoPerkPanel;
		} 
		if (perk.PerkID == 4) {
			panel = freezePerkPanel;
		} 
		if (perk.PerkID == 5) {
			panel = repairPerkPanel;
		} 
		if (perk.PerkID == 6) {
			panel = bombPerkPanel;
		} 
		// IDs outside 1–6 have no panel and are not activated.
		if (panel != null) {
			activatedPerks.Add (new ActivatedPerk (this, panel, perk));
		}
	}

	void Update()
	{
		// While paused, the panel does not slide and active perks neither fade nor reapply their
		// effects.
		if (!player.game._pause) {
			perkButtonPanel.anchoredPosition = Vector2.Lerp (perkButtonPanel.anchoredPosition, targetPos, Time.deltaTime * 5f);
			foreach (ActivatedPerk aPerk in activatedPerks) {
				aPerk.UpdatePerk ();
			}
			foreach (ActivatedPerk aPerk in dropActivatedPerks) {
				activatedPerks.Remove (aPerk);
			}
			dropActivatedPerks.Clear ();
		}
	}

	public void UsePerk(PerkButton perkButton)
	{
		Activate (perkButton.perk);
		DropPerk (perkButton);
	}

	private void DropPerk(PerkButton perkButton)
	{
		perkButtons.Remove (perkButton);
		// The remaining buttons are restacked from baseRect so no gap is left where the used one
		// was.
		ArrangeButtons ();
	}
}
