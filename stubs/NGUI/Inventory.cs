// Replacement for NGUI's inventory example (InvBaseItem, InvGameItem, InvDatabase, InvEquipment),
// written from the calls of EquipItems and EquipRandomItem.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public int id;
	public string name;
	public int slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Broken, Common, Fine, Rare, Legendary, _LastDoNotUse }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// the databases in the scene
	public static InvDatabase[] list
	{
		get { return System.Array.ConvertAll(FindObjectsOfType(typeof(InvDatabase)), o => (InvDatabase)o); }
	}

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id)
					return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	public Dictionary<int, InvGameItem> equippedItems = new Dictionary<int, InvGameItem>();

	// puts the item into its base item's slot and returns what was there
	public InvGameItem Equip(InvGameItem item)
	{
		InvGameItem previous;
		equippedItems.TryGetValue(item.baseItem.slot, out previous);
		equippedItems[item.baseItem.slot] = item;
		return previous;
	}
}
