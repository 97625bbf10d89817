/*
 * Runs a store panel that moves screens on and off through UIManagerScript's tween helpers. Start
 * stores this instance in the static storeManager field and copies UIManagerScript.previousPage
 * when it is 4 or 8. The upgrade and purchase buttons move this panel out and the chosen prefab
 * in. Cancel uses the stored page to bring back mainMaenuPrefab for 4 or resultScreenPrefab for 8.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour 
{


    int previousPage;
    public static StoreManager storeManager;

	// Use this for initialization
	void Start () 
    {
        storeManager = this;
        callEveryFirstTime();
	}

    /// <summary>
    /// Public, so it can be called again to refresh previousPage each time the panel reopens.
    /// </summary>
    public void callEveryFirstTime()
    {
        // Any other value leaves previousPage as it was, starting from the default 0.
        if (UIManagerScript.previousPage == 4)
        {
            previousPage = UIManagerScript.previousPage;
        }
        else if (UIManagerScript.previousPage == 8)
        {
            previousPage = UIManagerScript.previousPage;
        }
    }

    public GameObject UpgradesBtn;
    public GameObject PurchaseBtn;
	// Update is called once per frame
	void Update ()
    {
	}


    public void upgradesButtonClicked()
    {
        UIManagerScript.twinPositionToOutOFScreen(gameObject);
        UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.upgradsScreenPrefab);

    }

    public void purchaseButtonClicked()
    {
        // fromMe is cleared before the purchase screen is brought in.
        PurchaseScreenManager.fromMe = false;
        UIManagerScript.twinPositionToOutOFScreen(gameObject);
        UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.purchaseScreenPrefab);
    }

    public void cancelButtonClicked()
    {
        // If previousPage is neither 4 nor 8, neither branch runs and the panel stays where it is.
        if (previousPage == 4)
        {
            UIManagerScript.twinPositionToOutOFScreen(gameObject);
            UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.mainMaenuPrefab);
        }
        else if(previousPage == 8)
        {
            UIManagerScript.twinPositionToOutOFScreen(gameObject);
            UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.resultScreenPrefab);
        }
        
    }

}
