/*
 * Tests menu screens that keep their state in PlayerPrefs: the weekly challenge timer, parts and
 * pop-up, coin purchases with cancel navigation, and the vendor cart's super bike and head start
 * buttons. Each test sets the saved keys, builds the screens with the GameTest helpers, then calls
 * button handlers directly. It checks the labels, the saved values and which screen prefab is on
 * screen.
 */
using System;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// Builds the vendor cart screen, with the labels for paansCounter, VendorCartBalance and
	/// HeadStartBal created as its children.
	/// </summary>
	static VendorCartManager VendorCart()
	{
		VendorCartManager cart = Add<VendorCartManager>("VendorCartScreen");
		cart.paansCounter = Child<UILabel>("PaansCounter", cart.gameObject);
		cart.VendorCartBalance = Child<UILabel>("SuperBikeCount", cart.gameObject);
		cart.HeadStartBal = Child<UILabel>("HeadStartCount", cart.gameObject);
		return cart;
	}

	[Fact]
	public void TheWeeklyChallengeShowsItsTimerPartsAndRewards()
	{
		UIManagerScript ui = Screens();
		PlayerPrefs.SetInt("WEEKLYCHALLENGESTARTED", 1);
		// The next challenge time is saved five hours ahead as a DateTime string; a moment later
		// just under 5 hours remain, so the timer starts with 4.
		PlayerPrefs.SetString("NEXTHOURS", DateTime.Now.AddHours(5).ToString());
		PlayerPrefs.SetInt("PARTCOLLECTED", 2);
		PlayerPrefs.SetInt("DAY", 1);
		WeeklyChallengeScript weekly = Weekly(ui.weeklyChallengePrefab);
		Run(2);
		Assert.StartsWith("Next challenge in 4:", weekly.showTimer.text);
		Assert.False(weekly.wc_part1.active);
		// Moving DAY to 2 switches the timer text to Challenge Available.
		PlayerPrefs.SetInt("DAY", 2);
		Run(2);
		Assert.Equal("Challenge Available", weekly.showTimer.text);

		weekly.partCollected = 2;
		// With partCollected 2 the pop-up names day 2, and the collected coins read 200.
		weekly.showPopUpScreen();
		Assert.Equal("WEEKLY CHALLENGE DAY 2", weekly.WC_Message.text);
		Assert.Equal(200, GameScript.currentCoinsCollected);

		ui.weeklyChallengeButtonClicked();
		Run();
		// The challenge screen is page 15 and shows one part per collected day: parts 1 and 2 but
		// not 3, for 2/7.
		Assert.Equal(15, UIManagerScript.currentPage);
		Assert.True(weekly.wc_part1.active && weekly.wc_part2.active);
		Assert.False(weekly.wc_part3.active);
		Assert.Equal("2/7 Achieved", weekly.achievedDaysProgress.text);
		// Close returns to the main menu, while cancel goes to the result screen.
		weekly.WCCloseButtonClicked();
		Assert.True(OnScreen(ui.mainMaenuPrefab));
		Assert.False(OnScreen(ui.weeklyChallengePrefab));
		weekly.WCcancelButtonClicked();
		Assert.True(OnScreen(ui.resultScreenPrefab));
	}

	[Fact]
	public void PurchasesAddToTheSavedCoinsAndCancelGoesBack()
	{
		UIManagerScript ui = Screens();
		StoreManager store = ui.storeScreenPrefab.AddComponent<StoreManager>();
		PurchaseScreenManager purchase = ui.purchaseScreenPrefab.AddComponent<PurchaseScreenManager>();
		purchase.balanceLabel = Child<UILabel>("BalanceLabel", ui.purchaseScreenPrefab);
		VendorCartManager cart = VendorCart();
		PlayerPrefs.SetInt("Coins", 500);
		Run();
		Assert.Equal("500", purchase.balanceLabel.text);
		// The cart buy takes 300 (500 to 200) and purchaseCallback(100) adds 100, giving 300,
		// which the balance label shows.
		cart.vendorCartBuyClicked();
		purchase.purchaseCallback(100);
		Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("300", purchase.balanceLabel.text);
		// Cancel is expected to show the me screen after a cart buy but to go back to the store
		// after the store's purchase button.
		purchase.cancelButtonClicked();
		Assert.True(OnScreen(ui.meScreenPrefab));
		store.purchaseButtonClicked();
		purchase.cancelButtonClicked();
		Assert.True(OnScreen(ui.storeScreenPrefab));
		Assert.False(OnScreen(ui.purchaseScreenPrefab));
	}

	[Fact]
	public void TheVendorCartSellsASuperBikeOnlyWhenTheBalanceStaysAboveZero()
	{
		UIManagerScript ui = Screens();
		VendorCartManager cart = VendorCart();
		PlayerPrefs.SetInt("Coins", 500);
		Run();
		Assert.Equal("500", cart.paansCounter.text);
		cart.vendorCartBuyClicked();
		Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("SuperBikeCnt"));
		Assert.Equal("200", cart.paansCounter.text);
		Assert.Equal("1", cart.VendorCartBalance.text);
		// At 300 coins the 300 price would leave 0, so the buy is refused and both coins and bike
		// count stay the same.
		PlayerPrefs.SetInt("Coins", 300);
		cart.vendorCartBuyClicked();
		Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("SuperBikeCnt"));
		// Head start swaps the cart screen for the head start screen.
		cart.headStartButtonClicked();
		Assert.True(OnScreen(ui.HeadStartPrefab));
		Assert.False(OnScreen(cart.gameObject));
	}
}
