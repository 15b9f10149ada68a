/*
 * Represents a perk's entry in the perk list. Using it hands the perk to PerkPanel, which
 * activates it and restacks the list, and then destroys this button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerkButton : MonoBehaviour {
	public Perk perk;
	public Text buttonText;
	public Image buttonImage;
	public RectTransform buttonRect;
	private PerkPanel perkPanel;
	public void SetPerk(Perk p)
	{
		perk = p;
		buttonText.text = p.PerkName;
		buttonImage.sprite = Resources.Load<Sprite> (p.SpriteIcon);
	}

	public void SetPerkPanel(PerkPanel panel)
	{
		perkPanel = panel;
	}

	public void UsePerk()
	{
		perkPanel.UsePerk(this);
		Destroy (gameObject);
	}
}
