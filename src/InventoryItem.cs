using UnityEngine;

[System.Serializable]
public class InventoryItem
{
}
