/*
 * Checks the smaller scripts: the FPS label, the logo screen's timed level load and the inventory
 * scripts that equip listed or random items.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExtrasTests : GameTest
{
	[Fact]
	public void TheFpsCounterShowsTheFrameRateEveryHalfSecond()
	{
		GUIText text = Add<GUIText>("FPS");
		text.gameObject.AddComponent<FPSCounter>();
		// The label refreshes every half second, 15 frames at the engine's 30 a second, so it is
		// still empty after 10 frames.
		Run(10);
		Assert.Equal("", text.text);
		Run(10);
		Assert.Equal("30 fps", text.text);
	}

	[Fact]
	public void TheLogoScreenLoadsTheGameAfterItsSeconds()
	{
		Add<LogoScreenScript>("Logo").seconds = 2;
		Engine.RegisterLevel(1, () => new GameObject("Game"));
		// Two seconds are 60 frames: level 1 is not loaded after 55 and is, replacing the logo,
		// after 65.
		Run(55);
		Assert.Null(GameObject.Find("Game"));
		Run(10);
		Assert.NotNull(GameObject.Find("Game"));
		Assert.Null(GameObject.Find("Logo"));
	}

	[Fact]
	public void ListedItemsAreEquippedAndAClickEquipsARandomOne()
	{
		InvDatabase database = Add<InvDatabase>("ItemDatabase");
		database.items.Add(new InvBaseItem { id = 1, slot = 1, minItemLevel = 3, maxItemLevel = 5 });
		database.items.Add(new InvBaseItem { id = 2, slot = 2, minItemLevel = 7, maxItemLevel = 7 });
		EquipItems equip = Add<EquipItems>("Player");
		equip.itemIDs = new[] { 1, 2, 99 };
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured for the two frames to find the message about ID 99, which no
		// database holds.
		Console.SetOut(log);
		Run(2);
		Console.SetOut(console);
		InvEquipment equipment = equip.gameObject.GetComponent<InvEquipment>();
		Assert.Same(database.items[0], equipment.equippedItems[1].baseItem);
		Assert.InRange(equipment.equippedItems[1].itemLevel, 3, 5);
		Assert.True(equipment.equippedItems[1].quality < InvGameItem.Quality._LastDoNotUse);
		Assert.Equal(7, equipment.equippedItems[2].itemLevel);
		Assert.Contains("Can't resolve the item ID of 99", log.ToString());
		Assert.Null(equip.gameObject.GetComponent<EquipItems>());

		EquipRandomItem random = Add<EquipRandomItem>("RandomItem");
		random.equipment = Add<InvEquipment>("Other");
		Run();
		random.SendMessage("OnClick");
		Assert.Contains(Assert.Single(random.equipment.equippedItems).Value.baseItem, database.items);
	}
}
