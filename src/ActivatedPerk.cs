/*
 * Tracks one running perk: the constructor shows its status panel at full opacity and switches on
 * the effect for IDs 1–4 and 6. PerkPanel then calls UpdatePerk on each unpaused frame, which
 * fades the panel and reapplies the per-frame effects for IDs 1, 2 and 5 until the time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivatedPerk {

	public int id;
	public Image img;
	public GameObject panelObj;
	public Perk perk;
	private PerkPanel perkPanel;
	public float timeLeft = 1f;

	public ActivatedPerk(PerkPanel panel, GameObject panelObject, Perk perk)
	{
		perkPanel = panel;
		panelObj = panelObject;
		this.perk = perk;
		img = panelObj.GetComponent<Image>();
		img.color = new Color (img.color.r, img.color.g, img.color.b, 1f);
		timeLeft = 1f;
		panelObj.SetActive (true);
		if (perk.PerkID == 1) {
			perkPanel.player._staminaUp = true;
		}
		if (perk.PerkID == 2) {
			perkPanel.player._invulnerable = true;
		}
		if (perk.PerkID == 3) {
			perkPanel.player._camo = true;
		}
		if (perk.PerkID == 4) {
			perkPanel.player.game.SetFrozen(true);
		}
		if (perk.PerkID == 6) {
			perkPanel.player.game.Bomb();
		}
	}

	public void UpdatePerk()
	{
		// timeLeft runs from 1 down to 0, so a FadeRate of 0.5 makes the perk last two seconds.
		// The per-frame effects below still run on the frame the perk is disabled.
		timeLeft-= Time.deltaTime*perk.FadeRate;
		if (timeLeft > 0f) {
			img.color = Color.Lerp (img.color, new Color (img.color.r, img.color.g, img.color.b, timeLeft), Time.deltaTime);
		} else {
			perkPanel.DisablePerk(this);
		}
		if (perk.PerkID == 1) {
			perkPanel.player.playPanelControl.SetStamina(1f);
		}
		if (perk.PerkID == 5) {
			perkPanel.player.Repair();
		}
		if (perk.PerkID == 2) {
			perkPanel.player.hits = 0;
			perkPanel.player._slowed = false;
			perkPanel.player.Heal ();
		}
	}
}
