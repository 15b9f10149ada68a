/*
 * Loads the item index in Awake, as XML from the Resources text asset named by indexFile.
 * GetWeaponFromId scans it for the first weapon with that ItemID and returns null when none
 * matches.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class InventoryManager : MonoBehaviour {

	public GameObject[] prefabObjects;
	public ItemIndex itemIndex;
	public string indexFile = "items";

	void Awake ()
	{
		TextAsset data = Resources.Load<TextAsset> (indexFile);
		XmlSerializer serializer = new XmlSerializer (typeof (ItemIndex));
		itemIndex = (ItemIndex)serializer.Deserialize (new StringReader (data.text));
	}

	public Weapon GetWeaponFromId (int id)
	{
		foreach (Weapon w in itemIndex.Weapons) {
			if (w.ItemID == id) {
				return w;
			}
		}
		return null;
	}
}
