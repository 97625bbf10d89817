/*
 * Keeps the run's counters, speed and flags in static fields that other scripts and the host read
 * and write, and keeps the saved coin total in PlayerPrefs under "Coins". SetNewGameVariables
 * zeroes the counters, sets speed and max speed to 1, and starts the tutorial when it is on and
 * not yet complete. Each frame, Update does one of three things: reloads the current level when
 * resetEntireGame is set, settles a finished run once, or copies the player's z into the score.
 */
using UnityEngine;

public class GameScript : MonoBehaviour
{
	public static float gameSpeed=0;
	public static float maxGameSpeed=1;
	
	public static int currentCoinsCollected;
	public static int currentDiamondsCollected;
	public static int currentEnemiesHit;
	public static int currentRunningScore;
	public static int powerUpsCounter;
	public static int MagnetCoinCounter;
	public static int ObstacleHitCounter;
	public static int ObjectiveJumpCounter;
	public static int ObjectiveSlideCounter;
	public static int PurchaseCounter;
	
	public static bool callReplacePathsForPowers=false;
	public static bool resetEntireGame=false;
	public static bool isTutorialOn=true;
	public static string emailString="";
	
	// the saved coins
	public static int totalCoins
	{
		get { return PlayerPrefs.GetInt("Coins"); }
		set { PlayerPrefs.SetInt("Coins",value); }
	}
	
	/// <summary>
	/// Kept per instance, so a reloaded level brings a fresh GameScript that can show the results
	/// again.
	/// </summary>
	bool resultShown=false;
	
	void Start()
	{
		emailString=PlayerPrefs.GetString("Email");
	}
	
	public static void SetNewGameVariables()
	{
		currentCoinsCollected=0;
		currentDiamondsCollected=0;
		currentEnemiesHit=0;
		currentRunningScore=0;
		powerUpsCounter=0;
		MagnetCoinCounter=0;
		ObstacleHitCounter=0;
		ObjectiveJumpCounter=0;
		ObjectiveSlideCounter=0;
		PurchaseCounter=0;
		gameSpeed=1;
		maxGameSpeed=1;
		
		if(isTutorialOn && !AnimTriggers.tutorialComplete)
		{
			AnimTriggers.currenTutorialState=AnimTriggers.TUT_RIGHT;
			TutorialScript.tutorialScript.startTutorial();
		}
	}
	
	void Update()
	{
		if(resetEntireGame)
		{
			// The flag is cleared first, so only one reload is asked for.
			resetEntireGame=false;
			Application.LoadLevel(Application.loadedLevel);
		}
		else if(PlayerController.playerDied)
		{
			if(!resultShown)
			{
				resultShown=true;
				// Adds the run's coins once: 500 saved plus 12 collected gives 512.
				totalCoins+=currentCoinsCollected;
				UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.resultScreenPrefab);
			}
		}
		else if(PlayerController.playerRun)
		{
			// Truncates the distance, so z 123.9 gives a score of 123.
			currentRunningScore=(int)PlayerController.playerZ;
		}
	}
}
