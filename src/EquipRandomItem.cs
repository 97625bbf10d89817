using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Example script showing how to properly use the inventory and equipment systems together.
/// The script creates a random item from the item database and equips it on the pointed object.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database in InvDatabase.list is used; an empty item list leaves the
		// equipment unchanged.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;
		// Exclusive upper bound for the integer Random.Range below, so the sentinel quality is
		// never picked.
		int b = (int)InvGameItem.Quality._LastDoNotUse;

		int randomIndex = UnityEngine.Random.Range(0, items.Count);
		InvBaseItem baseItem = items[randomIndex];

		InvGameItem invItem = new InvGameItem(randomIndex, baseItem);
		invItem.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, b);
		invItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(invItem);
	}
}
