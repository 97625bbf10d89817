/*
 * Runs a seven-day collection challenge whose state lives in PlayerPrefs under
 * WEEKLYCHALLENGESTARTED, NEXTHOURS (the deadline), PARTCOLLECTED, DAY and TIMERRESET. Each frame,
 * Update first checks the deadline in partCollectedMethod, which shows a countdown or, once the
 * deadline has passed, advances DAY, ends the challenge or restarts it. LoadSavedTimer then
 * reloads partCollected, decides whether a suitcase is available and lights one piece of the
 * seven-part display per collected day. showPopUpScreen adds the reward for the current count to
 * GameScript.currentCoinsCollected.
 */
using UnityEngine;
using System;

public class WeeklyChallengeScript : MonoBehaviour {
	public GameObject wc_part1;
	public GameObject wc_part2;
	public GameObject wc_part3;
	public GameObject wc_part4;
	public GameObject wc_part5;
	public GameObject wc_part6;
	public GameObject wc_part7;
	public UILabel showTimer;
	public UILabel achievedDaysProgress;
	/// <summary>
	/// Deadline of the current challenge day; each assignment here sets it to the midnight ending
	/// the current day or reads it back from NEXTHOURS.
	/// </summary>
	private DateTime AddNextHours;
	/// <summary>
	/// Reloaded from PARTCOLLECTED on every LoadSavedTimer call, so the first partCollectedMethod
	/// call of a session sees the serialized value.
	/// </summary>
	public int partCollected;
	private DateTime weeklyHours;
	private DateTime timeDifferenceInBetweeen;
	private double CountdownDailyTimer;
	/// <summary>
	/// Time left until AddNextHours, recomputed each frame; it is zero or negative once the
	/// deadline has passed.
	/// </summary>
	private TimeSpan dateTimeTimer;
	private TimeSpan timer;
	public static WeeklyChallengeScript weeklyChallengeInstance = null;
	public GameObject WC_PopupObject;	
	public TweenPosition WC_PopupMessage;
	public UILabel WC_Message;
	public UILabel WC_AmountEarned;	
	public bool isPopupFlag=false;
	/// <summary>
	/// True while the stored DAY equals the collected count; LoadSavedTimer recomputes it each
	/// frame, and partCollectedMethod reads it on the following frame.
	/// </summary>
	public static bool isSuitcaseAvailable;

	void Awake()
	{
		weeklyChallengeInstance = this;
		// A fresh install, or a challenge flagged as ended, starts over; otherwise the saved
		// deadline is restored.
		if(PlayerPrefs.GetInt("WEEKLYCHALLENGESTARTED") != 1)
		{
			RestartTimer();
			
		}
		else
		{
			// If the stored text does not parse, TryParse leaves AddNextHours at
			// DateTime.MinValue, so the deadline counts as passed on the first frame.
			DateTime.TryParse(PlayerPrefs.GetString("NEXTHOURS"),out AddNextHours);
			
		}
	}
		
	/// <summary>
	/// Resets the challenge to day zero: it clears the shared collect counter, sets a new deadline,
	/// writes the zeroed state with the started flag at 1, and hides all seven parts.
	/// </summary>
	void RestartTimer()
	{
		PlayerPrefs.SetInt("WEEKLYCHALLENGESTARTED", 1);
		CollectiblesScript.SuitcaseCollectCounter = 0;
		// DateTime.Today is the midnight that starts today, so adding 24 hours gives the next
		// midnight; if this is called at 15:00, the deadline is 9 hours away.
		AddNextHours= DateTime.Today.AddHours (24);
		// The deadline is stored as text in the current culture's format and read back with
		// DateTime.TryParse in Awake.
		PlayerPrefs.SetString("NEXTHOURS",AddNextHours.ToString());
		// The counter was just zeroed, so PARTCOLLECTED becomes 0.
		PlayerPrefs.SetInt("PARTCOLLECTED",CollectiblesScript.SuitcaseCollectCounter);
		PlayerPrefs.SetInt("DAY",0);
		PlayerPrefs.SetInt("TIMERRESET",0);
		wc_part1.SetActiveRecursively(false);
		wc_part2.SetActiveRecursively(false);
		wc_part3.SetActiveRecursively(false);
		wc_part4.SetActiveRecursively(false);
		wc_part5.SetActiveRecursively(false);
		wc_part6.SetActiveRecursively(false);
		wc_part7.SetActiveRecursively(false);
	}

	/// <summary>
	/// Shows or hides the popup according to isPopupFlag, so the flag must be set before the call.
	/// </summary>
	public void ShowTweenMessage()
	{
		if(isPopupFlag==true)
		{
			WC_PopupObject.SetActiveRecursively(true);
			// Reset rewinds the tween, so enabling it plays the popup from its start again.
			WC_PopupMessage.Reset();
			WC_PopupMessage.enabled = true;
		}
		else
		{
			WC_PopupObject.SetActiveRecursively(false);
			WC_PopupMessage.enabled=false;
		}
	}
	/// <summary>
	/// Fills the popup text for the collected count and adds its reward: 100 per day for days 1 to
	/// 6 (day 3 gives 300) and 1000 for the seventh. Any other count changes nothing, and each call
	/// adds the reward again.
	/// </summary>
	public void showPopUpScreen()
	{	
		 if(partCollected == 1)
		{
			WC_Message.text = "WEEKLY CHALLENGE DAY 1";
			WC_AmountEarned.text = "Earned 100 Paans";
			GameScript.currentCoinsCollected+=100;
		}
		else if(partCollected == 2)
		{
			WC_Message.text = "WEEKLY CHALLENGE DAY 2";
			WC_AmountEarned.text = "Earned 200 Paans";
			GameScript.currentCoinsCollected+=200;
		}
		else if(partCollected == 3)
		{
			WC_Message.text = "WEEKLY CHALLENGE DAY 3";
			WC_AmountEarned.text = "Earned 300 Paans";
			GameScript.currentCoinsCollected+=300;
		}
		else if(partCollected == 4)
		{
			WC_Message.text = "WEEKLY CHALLENGE DAY 4";
			WC_AmountEarned.text = "Earned 400 Paans";
			GameScript.currentCoinsCollected+=400;
		}
		else if(partCollected == 5)
		{
			WC_Message.text = "WEEKLY CHALLENGE DAY 5";
			WC_AmountEarned.text = "Earned 500 Paans";
			GameScript.currentCoinsCollected+=500;
		}
		else if(partCollected == 6)
		{
			WC_Message.text = "WEEKLY CHALLENGE DAY 6";
			WC_AmountEarned.text = "Earned 600 Paans";
			GameScript.currentCoinsCollected+=600;
		}
		else if(partCollected == 7)
		{
			WC_Message.text = "WEEKLY CHALLENGE COMPLETED";
			WC_AmountEarned.text = "Earned 1000 Paans";
			GameScript.currentCoinsCollected+=1000;
		}
		

	}
	
	/// <summary>
	/// Order matters: partCollectedMethod works with the partCollected and isSuitcaseAvailable
	/// values that LoadSavedTimer left on the previous frame, and LoadSavedTimer then reads back
	/// what partCollectedMethod stored.
	/// </summary>
	void Update () {
		partCollectedMethod();
		LoadSavedTimer();
		// Called here as an ordinary method, so the current time is written to DIFFTIME and
		// PlayerPrefs are saved on every frame.
		OnApplicationQuit();


	}

		
	
	
	void partCollectedMethod()
	{
		dateTimeTimer = AddNextHours-DateTime.Now;
		
		// While the deadline is ahead, the label shows availability or a countdown; once it has
		// passed, the else branch runs on each frame until a new deadline is stored.
		if (dateTimeTimer.TotalHours > 0) {
			if(isSuitcaseAvailable == true)
			{
				showTimer.text = "Challenge Available";
			}
			else if(isSuitcaseAvailable == false)
			{
				
				
				// The fields are not zero-padded, so 5 hours, 3 minutes and 9 seconds left shows
				// as 5:3:9.
				string formateedTime = string.Format("{0}:{1}:{2}", dateTimeTimer.Hours, dateTimeTimer.Minutes, dateTimeTimer.Seconds);
				DateTime.TryParse(PlayerPrefs.GetString("DIFFTIME"),out timeDifferenceInBetweeen);
				showTimer.text = "Next challenge in " + formateedTime +"";

			}

		}
		else {
			
			
			
			// If nothing has been collected, or the challenge is flagged as not running, a new
			// challenge starts from day zero.
			if (partCollected ==0 || PlayerPrefs.GetInt("WEEKLYCHALLENGESTARTED")!=1)
			{
				RestartTimer();
			}		
			else if(partCollected == 1 && PlayerPrefs.GetInt("TIMERRESET") == 1)
				{
				
				// With TIMERRESET at 1, the collected count becomes the stored DAY, a deadline is
				// set for the next midnight and TIMERRESET is cleared; days 2 to 6 below repeat
				// this with their own number.
				PlayerPrefs.SetInt("DAY",1);
				
				AddNextHours= DateTime.Today.AddHours (24);
				PlayerPrefs.SetString("NEXTHOURS",AddNextHours.ToString());
				PlayerPrefs.SetInt("TIMERRESET",0);
				}
			else if(partCollected == 2 && PlayerPrefs.GetInt("TIMERRESET") == 1)
			{
				PlayerPrefs.SetInt("DAY",2);
				
				AddNextHours= DateTime.Today.AddHours (24);
				PlayerPrefs.SetString("NEXTHOURS",AddNextHours.ToString());
				PlayerPrefs.SetInt("TIMERRESET",0);
			}
			else if(partCollected == 3 && PlayerPrefs.GetInt("TIMERRESET") == 1)
			{
				PlayerPrefs.SetInt("DAY",3);
				
				AddNextHours= DateTime.Today.AddHours (24);
				PlayerPrefs.SetString("NEXTHOURS",AddNextHours.ToString());
				PlayerPrefs.SetInt("TIMERRESET",0);
			}
			else if(partCollected == 4 && PlayerPrefs.GetInt("TIMERRESET") == 1)
			{
				PlayerPrefs.SetInt("DAY",4);
				AddNextHours= DateTime.Today.AddHours (24);
				PlayerPrefs.SetString("NEXTHOURS",AddNextHours.ToString());
				PlayerPrefs.SetInt("TIMERRESET",0);
			}
			else if(partCollected == 5 && PlayerPrefs.GetInt("TIMERRESET") == 1)
			{
				PlayerPrefs.SetInt("DAY",5);
				
				AddNextHours= DateTime.Today.AddHours (24);
				PlayerPrefs.SetString("NEXTHOURS",AddNextHours.ToString());
				PlayerPrefs.SetInt("TIMERRESET",0);
			}
			else if(partCollected == 6  && PlayerPrefs.GetInt("TIMERRESET") == 1)
			{
				PlayerPrefs.SetInt("DAY",6);
				
				AddNextHours= DateTime.Today.AddHours (24);
				PlayerPrefs.SetString("NEXTHOURS",AddNextHours.ToString());
				PlayerPrefs.SetInt("TIMERRESET",0);
			}
			else if(partCollected == 7 && PlayerPrefs.GetInt("TIMERRESET") == 1)
			{
				// On the seventh day the challenge is flagged as not started and the deadline
				// stays in the past, so on the next frame the first branch sees the flag off and
				// calls RestartTimer.
				PlayerPrefs.SetInt("DAY",7);

				PlayerPrefs.SetInt("WEEKLYCHALLENGESTARTED",0);
			}
			else if(partCollected >=1 && PlayerPrefs.GetInt("TIMERRESET") == 0)
			{
				// A count of 1 or more with TIMERRESET still at 0 when the deadline passes resets
				// the challenge to day zero.
				RestartTimer();
			}
	
		}
	}

	void LoadSavedTimer()
	{
		partCollected = PlayerPrefs.GetInt("PARTCOLLECTED");
		int day = PlayerPrefs.GetInt("DAY");

		// For counts 0 to 7, a suitcase is available only when DAY equals the count: 3 parts with
		// DAY 3 is available, but with DAY 2 it is not. Counts outside 0 to 7 leave
		// isSuitcaseAvailable unchanged.
		switch(partCollected)
		{
		case 0:
			if(day ==0)
			{
				isSuitcaseAvailable=true;
			}
			else
			{
				isSuitcaseAvailable = false;
			}
			break;
		case 1:
			if(day ==1)
			{
				isSuitcaseAvailable=true;
			}
			else
			{
				isSuitcaseAvailable = false;
			}
			break;
		case 2:
			if(day ==2)
			{
				isSuitcaseAvailable=true;
			}
			else
			{
				isSuitcaseAvailable = false;
			}
			break;
		case 3:
			if(day ==3)
			{
				isSuitcaseAvailable=true;
			}
			else
			{
				isSuitcaseAvailable = false;
			}
			break;
		case 4:
			if(day ==4)
			{
				isSuitcaseAvailable=true;
			}
			else
			{
				isSuitcaseAvailable = false;
			}
			break;
		case 5:
			if(day ==5)
			{
				isSuitcaseAvailable=true;
			}
			else
			{
				isSuitcaseAvailable = false;
			}
			break;
		case 6:
			if(day ==6)
			{
				isSuitcaseAvailable=true;
			}
			else
			{
				isSuitcaseAvailable = false;
			}
			break;
		case 7:
			if(day ==7)
			{
				isSuitcaseAvailable=true;
			}
			else
			{
				isSuitcaseAvailable = false;
			}
			break;
		}

			// Away from page 15, all seven parts are hidden and the progress label is left as it
			// was.
			if (UIManagerScript.currentPage != 15) {
						wc_part1.SetActiveRecursively (false);
						wc_part2.SetActiveRecursively (false);
						wc_part3.SetActiveRecursively (false);
						wc_part4.SetActiveRecursively (false);
						wc_part5.SetActiveRecursively (false);
						wc_part6.SetActiveRecursively (false);
						wc_part7.SetActiveRecursively (false);
						return;
				}
				// On page 15, a count of N shows parts 1 to N and sets the label to N/7 Achieved;
				// a count of 3 shows parts 1 to 3. Counts outside 0 to 7 change neither the parts
				// nor the label.
				switch (partCollected) {
				case 0:
						
						wc_part1.SetActiveRecursively (false);
						wc_part2.SetActiveRecursively (false);
						wc_part3.SetActiveRecursively (false);
						wc_part4.SetActiveRecursively (false);
						wc_part5.SetActiveRecursively (false);
						wc_part6.SetActiveRecursively (false);
						wc_part7.SetActiveRecursively (false);
						achievedDaysProgress.text = "0/7 Achieved";
						break;
				case 1:
						wc_part1.SetActiveRecursively (true);
						wc_part2.SetActiveRecursively (false);
						wc_part3.SetActiveRecursively (false);
						wc_part4.SetActiveRecursively (false);
						wc_part5.SetActiveRecursively (false);
						wc_part6.SetActiveRecursively (false);
						wc_part7.SetActiveRecursively (false);
						achievedDaysProgress.text = "1/7 Achieved";
						break;
				case 2:
						wc_part1.SetActiveRecursively (true);
						wc_part2.SetActiveRecursively (true);
						wc_part3.SetActiveRecursively (false);
						wc_part4.SetActiveRecursively (false);
						wc_part5.SetActiveRecursively (false);
						wc_part6.SetActiveRecursively (false);
						wc_part7.SetActiveRecursively (false);
						achievedDaysProgress.text = "2/7 Achieved";
						break;
				case 3:
						wc_part1.SetActiveRecursively (true);
						wc_part2.SetActiveRecursively (true);
						wc_part3.SetActiveRecursively (true);
						wc_part4.SetActiveRecursively (false);
						wc_part5.SetActiveRecursively (false);
						wc_part6.SetActiveRecursively (false);
						wc_part7.SetActiveRecursively (false);
						achievedDaysProgress.text = "3/7 Achieved";
						break;
				case 4:
						wc_part1.SetActiveRecursively (true);
						wc_part2.SetActiveRecursively (true);
						wc_part3.SetActiveRecursively (true);
						wc_part4.SetActiveRecursively (true);
						wc_part5.SetActiveRecursively (false);
						wc_part6.SetActiveRecursively (false);
						wc_part7.SetActiveRecursively (false);
						achievedDaysProgress.text = "4/7 Achieved";
						break;
				case 5:
						wc_part1.SetActiveRecursively (true);
						wc_part2.SetActiveRecursively (true);
						wc_part3.SetActiveRecursively (true);
						wc_part4.SetActiveRecursively (true);
						wc_part5.SetActiveRecursively (true);
						wc_part6.SetActiveRecursively (false);
						wc_part7.SetActiveRecursively (false);
						achievedDaysProgress.text = "5/7 Achieved";
						break;
				case 6:
						wc_part1.SetActiveRecursively (true);
						wc_part2.SetActiveRecursively (true);
						wc_part3.SetActiveRecursively (true);
						wc_part4.SetActiveRecursively (true);
						wc_part5.SetActiveRecursively (true);
						wc_part6.SetActiveRecursively (true);
						wc_part7.SetActiveRecursively (false);
						achievedDaysProgress.text = "6/7 Achieved";
						break;
				case 7:
						wc_part1.SetActiveRecursively (true);
						wc_part2.SetActiveRecursively (true);
						wc_part3.SetActiveRecursively (true);
						wc_part4.SetActiveRecursively (true);
						wc_part5.SetActiveRecursively (true);
						wc_part6.SetActiveRecursively (true);
						wc_part7.SetActiveRecursively (true);
						achievedDaysProgress.text = "7/7 Achieved";
						break;

				}
		
			
	}

	/// <summary>
	/// Stores the current time as text under DIFFTIME and writes PlayerPrefs to disk.
	/// </summary>
	void OnApplicationPause()
	{
		PlayerPrefs.SetString ("DIFFTIME", DateTime.Now.ToString ());
		PlayerPrefs.Save();
	}
	
	void OnApplicationQuit()
	{
		PlayerPrefs.SetString ("DIFFTIME", DateTime.Now.ToString ());
		PlayerPrefs.Save();
	}
				
	/// <summary>
	/// Slides this panel off screen and brings in the main menu; WCcancelButtonClicked does the
	/// same with the result screen.
	/// </summary>
	public void WCCloseButtonClicked()
	{
		UIManagerScript.twinPositionToOutOFScreen(gameObject);
		
		UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.mainMaenuPrefab);
	}
	
	public void WCcancelButtonClicked()
  	{
		UIManagerScript.twinPositionToOutOFScreen(gameObject);
		
		UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.resultScreenPrefab);
  	}
}
