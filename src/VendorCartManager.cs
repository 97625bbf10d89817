/*
 * Drives a shop panel that shows balances read from PlayerPrefs. Its navigation buttons swap
 * panels through UIManagerScript, and its buy button charges 300 coins and grants one SuperBikeCnt
 * item.
 */
using UnityEngine;

public class VendorCartManager : MonoBehaviour {

	public static VendorCartManager vendorCartManager= null;

	public UILabel paansCounter;

	public UILabel VendorCartBalance;

	public UILabel HeadStartBal;
	
	void Start () {
		vendorCartManager =  this;
		callEveryFirstTime();
	}

	public void vendorCartButtonClicked()
	{
		
	}

	public void callEveryFirstTime()
	{
		paansCounter.text =""+PlayerPrefs.GetInt("Coins");
		VendorCartBalance.text = ""+PlayerPrefs.GetInt("SuperBikeCnt");
		// The head start count is set only here, while updateBalance refreshes the other two
		// labels.
		HeadStartBal.text = ""+PlayerPrefs.GetInt("HeadStart");
	}

	public void headStartButtonClicked()
	{
		UIManagerScript.twinPositionToOutOFScreen(gameObject);
		UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.HeadStartPrefab);
		
  	}
	
	public void paanButtonClicked()
	{
		UIManagerScript.twinPositionToOutOFScreen(gameObject);
		UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.purchaseScreenPrefab);
	}
	
	public void cancelButtonClicked()
	{
		UIManagerScript.twinPositionToOutOFScreen(gameObject);
		
		UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.meScreenPrefab);
	}

	
	public void vendorCartBuyClicked()
	{
		int price = -300;
		updateBalance(price);
		
	}
	
	public void updateBalance(int coins)
	{
		int currentBalance = PlayerPrefs.GetInt("Coins");
		
		// A purchase goes through only if the balance stays above zero: 300 coins with a price of
		// -300 sums to 0, so nothing changes.
		if (currentBalance + coins > 0) {
						currentBalance += coins;
						
						// The negated price is added, so a 300-coin purchase raises
						// PurchaseCounter by 300.
						GameScript.PurchaseCounter += -(coins);
			PlayerPrefs.SetInt ("Coins", currentBalance);
			int SBC = PlayerPrefs.GetInt("SuperBikeCnt");
			// The item count rises by one whatever amount was passed in.
			PlayerPrefs.SetInt ("SuperBikeCnt",SBC + 1);
			VendorCartBalance.text = "" + PlayerPrefs.GetInt("SuperBikeCnt");
				paansCounter.text = "" + PlayerPrefs.GetInt("Coins");
						}
}
}
