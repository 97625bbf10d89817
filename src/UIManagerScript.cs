/*
 * Shows and hides menu screens by position: a screen is shown at the local origin and hidden at
 * twice the screen height. Showing one records the previous page and sets currentPage to 4 for the
 * main menu, 8 for results, 15 for the weekly challenge and 0 for anything else. It also refreshes
 * any store, purchase or vendor cart manager on that screen. The button handlers hide the main
 * menu and then either start the run or show another screen.
 */
using UnityEngine;

public class UIManagerScript : MonoBehaviour
{
	public static UIManagerScript uiManagerScript;
	
	public static int currentPage;
	public static int previousPage;
	public static int dethCnt;
	
	public GameObject mainMaenuPrefab;
	public GameObject resultScreenPrefab;
	public GameObject storeScreenPrefab;
	public GameObject meScreenPrefab;
	public GameObject upgradsScreenPrefab;
	public GameObject purchaseScreenPrefab;
	public GameObject HeadStartPrefab;
	public GameObject weeklyChallengePrefab;
	
	void Awake()
	{
		uiManagerScript=this;
		currentPage=4;
	}
	
	public static void twinPositionToOutOFScreen(GameObject screen)
	{
		screen.transform.localPosition=new Vector3(0,Screen.height*2,0);
	}
	
	public static void twinPositionToCenterOFScreen(GameObject screen)
	{
		screen.transform.localPosition=Vector3.zero;
		previousPage=currentPage;
		// Relies on uiManagerScript having been set in Awake. Before that, this comparison throws
		// a NullReferenceException.
		if(screen==uiManagerScript.mainMaenuPrefab)
			currentPage=4;
		else if(screen==uiManagerScript.resultScreenPrefab)
			currentPage=8;
		else if(screen==uiManagerScript.weeklyChallengePrefab)
			currentPage=15;
		else
			currentPage=0;
		
		if(screen.GetComponent<StoreManager>()!=null)
			screen.GetComponent<StoreManager>().callEveryFirstTime();
		if(screen.GetComponent<PurchaseScreenManager>()!=null)
			screen.GetComponent<PurchaseScreenManager>().callEveryFirstTime();
		if(screen.GetComponent<VendorCartManager>()!=null)
			screen.GetComponent<VendorCartManager>().callEveryFirstTime();
	}
	
	public void playButtonClicked()
	{
		twinPositionToOutOFScreen(mainMaenuPrefab);
		PlayerController.playerRun=true;
	}
	
	public void storeButtonClicked()
	{
		twinPositionToOutOFScreen(mainMaenuPrefab);
		twinPositionToCenterOFScreen(storeScreenPrefab);
	}
	
	public void weeklyChallengeButtonClicked()
	{
		twinPositionToOutOFScreen(mainMaenuPrefab);
		twinPositionToCenterOFScreen(weeklyChallengePrefab);
	}
}
