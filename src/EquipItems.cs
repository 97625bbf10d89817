using UnityEngine;
using System;

/// <summary>
/// Example script showing how to properly use the inventory and equipment systems together.
/// The script equips the GameObject with an inventory system, and instantiates a specified set of items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Array of item IDs that should be instantiated and equipped.
	/// </summary>
	
	public int[] itemIDs;

	void Start ()
	{
		// The component destroys itself after this block, even for a null or empty list, so items
		// are equipped only once.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Ensure that the game object has an InvEquipment script attached
			InvEquipment inv = GetComponent<InvEquipment>();
			if (inv == null) inv = gameObject.AddComponent<InvEquipment>();
			// Random.Range with ints excludes its maximum, so quality is drawn from every value
			// before the _LastDoNotUse sentinel and never the sentinel itself.
			int b = (int)InvGameItem.Quality._LastDoNotUse;

			// Instantiate and equip each item
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				if (baseItem != null)
				{
					InvGameItem invItem = new InvGameItem(itemID, baseItem);
					invItem.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, b);
					invItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					inv.Equip(invItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		
		// Destroy this script
		Destroy(this);
	}
}
