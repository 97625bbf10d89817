/*
 * Shows the saved coin balance on a purchase panel and adds bought coins to both
 * GameScript.totalCoins and the "Coins" preference. Cancelling slides the panel off screen and
 * brings back the Me or Store screen, chosen by the static fromMe flag.
 */
using UnityEngine;

public class PurchaseScreenManager : MonoBehaviour {

    public static PurchaseScreenManager purchaseManager;
    public UILabel balanceLabel;
    /// <summary>
    /// Starts true, so cancel returns to the Me screen unless a caller sets it false first.
    /// </summary>
    public static bool fromMe = true;

    void Start()
    {
        purchaseManager = this;

        callEveryFirstTime();

    }
    public void callEveryFirstTime()
    {
        balanceLabel.text = "" + PlayerPrefs.GetInt("Coins");
    }

    public void cancelButtonClicked()
    {
        UIManagerScript.twinPositionToOutOFScreen(this.gameObject);
        if (fromMe)
        {
            UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.meScreenPrefab);
            
        }
        else
        {
            UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.storeScreenPrefab);
        }

    }

    public void purchaseCallback(int amount)
    {
        GameScript.totalCoins += amount;
        // Saving the new total right away keeps the stored "Coins" value in step with totalCoins.
        PlayerPrefs.SetInt("Coins", GameScript.totalCoins);
        balanceLabel.text = "" + PlayerPrefs.GetInt("Coins");
    }
   
}
