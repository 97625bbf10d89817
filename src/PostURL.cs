/*
 * Runs the result-screen buttons and score submission. The submit button moves the registration
 * panel on screen and disables the submit and menu buttons. OK validates the typed email and, when
 * it passes, posts the score form with WWW and waits in a coroutine. That coroutine re-enables OK
 * and cancel, then either saves the email under the Email key and reloads scene 0 on success, or
 * shows an error. waitingForResponse blocks repeated OK presses during the wait, and the menu,
 * store and restart buttons swap screens through UIManagerScript.
 */
using UnityEngine;
using System.Collections;

//PostURL
public class PostURL : MonoBehaviour {

	//===============================================================================================
	// Strings used to storethe Responses.
	private	string[] ResponseData;
	public GUIText requestText;
	public GUIText responseText;
	public GUIText alert;
	
	private string textFieldString;
	public GUIText responseText_leaderboard;
	
	private GameObject go;
	private GameObject tgo;
	public GameObject Registration;
	public GameObject EmailInput;
	public GameObject ErrorObject;
	
	private UIInput EmailLabel;
	private UILabel ErrorLabel;
	
	private Vector3 identityVector;
	private Vector3 outOfScreenVector;

	public GameObject submitButton;
	public GameObject menuButton;
	private UIImageButton submitButtonScript;
	private UIImageButton retryButtonScript;
	
	public GameObject okButton;
	public GameObject cancelButton;
	private UIImageButton okButtonScript;
	private UIImageButton cancelButtonScript;

	/// <summary>
	/// Set while the registration panel is open so submit cannot reopen it; cancel clears it.
	/// </summary>
	public bool submitting = false;

	private Vector2 scrollViewVector = Vector2.zero;
	private string innerText = "I am inside the ScrollView";

	/// <summary>
	/// Static flags readable by other scripts; sendSuccessful is set only after a request returns
	/// without error.
	/// </summary>
	public static bool sendSuccessful;
	public static bool waitingForResponse = false;
	//===============================================================================================
	
	//===============================================================================================
	// Use this for initialization
	void Start () {	
		EmailLabel = EmailInput.GetComponent<UIInput>();
		ErrorLabel = ErrorObject.GetComponent<UILabel>();
		submitButtonScript = submitButton.GetComponent<UIImageButton>();
		retryButtonScript = menuButton.GetComponent<UIImageButton>();
		okButtonScript = okButton.GetComponent<UIImageButton>();
		cancelButtonScript = cancelButton.GetComponent<UIImageButton>();
		identityVector = Vector3.zero;
		// The panel's position at start is kept as its hidden spot; showing the panel moves it to
		// the origin, and hiding it moves it back.
		outOfScreenVector = Registration.transform.position;
	}
	//===============================================================================================
	
	//===============================================================================================
	private IEnumerator WaitForRequest(WWW www)
	{
		// Yielding the WWW resumes the coroutine once the request has completed or failed.
		yield return www;
		
		waitingForResponse = false;
		
		okButtonScript.enabled = true;
		cancelButtonScript.enabled = true;

		// check for errors
		if (www.error == null)
		{
			GameScript.emailString = textFieldString;
			PlayerPrefs.SetString("Email",GameScript.emailString);
			sendSuccessful = true;
			Application.LoadLevel(0);
		}
		else
		{
			ErrorLabel.text = "Connection Error";
		}    
	}
	//===============================================================================================
	
	//===============================================================================================
	void display(){
		
		// Reads every fifth entry starting at index 0 and writes it to the error label, stopping
		// at No_Records or after five entries, so the label ends up showing the last entry read.
		int v = 0;
		int i = 0;
		while (i < ResponseData.Length){
			
			if (ResponseData[i].StartsWith("No_Records")){
				break;
			}
			
			ErrorLabel.text = ResponseData[i];

			if (v >= 4){
				break;
			}
			
			i = i + 5;
			v = v + 1;
		}
	}
	//===============================================================================================
	
	//===============================================================================================
	public static string[] filterString(string s, char filter)
	{
		// Counts separators first to size the result, then cuts one trimmed piece per separator.
		// For example, 'a , b,c' with ',' gives a, b and c, and a string without the separator
		// gives one element.
		int i = 0;
		char[] tempArray = s.ToCharArray();
		
		for(int j = 0; j < tempArray.Length; j++)
		{
			if(tempArray[j] == filter)
				i++;
		}
		
		string[] returnString = new string[i+1];
		
        s = s.Trim();
        for(int k = 0; k < i; k++)
        {
            int index = s.IndexOf(filter, 0);
            if(index != -1)
			{
                returnString[k] = s.Substring(0, index).Trim();
				s = s.Substring(index + 1);
			}
        }
		
		returnString[i] = s.Trim();
		return returnString;        
	}
	//===============================================================================================
	
	//===============================================================================================
	private void send(){
		string base_url = "http://apps.scores.example/games-score-fb/score_post.php";
	
				
		WWWForm form = new WWWForm();
		form.AddField("email", textFieldString);
		// Combined score: running score plus 10 per coin, 10000 per diamond and 1000 per enemy
		// hit; for example, 500 with 20 coins, 1 diamond and 2 hits gives 12700.
		form.AddField("score", ""+(GameScript.currentRunningScore+GameScript.currentCoinsCollected*10+GameScript.currentDiamondsCollected*10000+GameScript.currentEnemiesHit*1000));
		form.AddField("imei", SystemInfo.deviceUniqueIdentifier);
		form.AddField("platform", "4");
		

		// The request starts here and the coroutine handles the reply, so send returns before any
		// response arrives.
		WWW w = new WWW(base_url, form);
		StartCoroutine(WaitForRequest(w));
	}
	//===============================================================================================
	
	//===============================================================================================
	static bool IsValidEmail(string email) 
	{ 
		System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex (@"^(?(\"")(\""[^\""]+?\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		// Null or empty input fails before the case-insensitive pattern is tried.
		return !string.IsNullOrEmpty(email) && (rx.IsMatch(email));
	}
	//===============================================================================================
	
	//===============================================================================================
	private void send_leadreboard(){
		string base_url = "http://apps.scores.example/games-score-fb/get_lb.php?start_limit=0&end_limit=10&device_imei=123456";


		WWW w = new WWW(base_url);
		StartCoroutine(WaitForRequest_leadreboard(w));
	}
	//===============================================================================================
	
	//===============================================================================================
	private IEnumerator WaitForRequest_leadreboard(WWW www)
	{
		yield return www;
	}
	//===============================================================================================
	
	//===============================================================================================
	public void submitButtonClicked(){
		if (!submitting){
			// Prefills the input with the stored email.
			EmailLabel.label.text = GameScript.emailString;
			submitting = true;
			tweenPositionINScreen(Registration);
			submitButtonScript.enabled = false;
			retryButtonScript.enabled = false;
		}
	}
	//===============================================================================================
	
	//===============================================================================================
	public void tweenPositionOutOfScreen(GameObject pgo){
		pgo.transform.position = outOfScreenVector;
	}
	//===============================================================================================

	//===============================================================================================
	public void tweenPositionINScreen(GameObject pgo){
		pgo.transform.position = identityVector;
	}
	//===============================================================================================
	
	//===============================================================================================
	public void cancelButtonClicked(){
		ErrorLabel.text = string.Empty;
		tweenPositionOutOfScreen(Registration);
		submitButtonScript.enabled = true;
		retryButtonScript.enabled = true;
		submitting = false;
	}
	//===============================================================================================
	
	//===============================================================================================
	public void okButtonClicked(){
		// Ignores presses while a request is pending; both dialog buttons stay disabled until the
		// coroutine or a failed check re-enables them.
		if (waitingForResponse) return;

		okButtonScript.enabled = false;
		cancelButtonScript.enabled = false;
		
		textFieldString = EmailLabel.label.text;
		
		waitingForResponse = false;
		
		// Only a valid address is sent; otherwise the error is shown and the buttons come back at
		// once.
		if (IsValidEmail(textFieldString)){
			waitingForResponse = true;
			send();
		}else{
			ErrorLabel.text = "EmailID is wrong";
			okButtonScript.enabled = true;
			cancelButtonScript.enabled = true;
		}
	}
	//===============================================================================================

	//===============================================================================================
	public void menuButtonClicked(){
		UIManagerScript.dethCnt++;
		// Flags a full reset, swaps the result screen for the main menu, and increments dethCnt.
		GameScript.resetEntireGame = true;
		UIManagerScript.twinPositionToOutOFScreen(UIManagerScript.uiManagerScript.resultScreenPrefab);
		UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.mainMaenuPrefab);
	}
	//===============================================================================================
	
	//===============================================================================================
	public void storeButtonClicked(){
		UIManagerScript.twinPositionToOutOFScreen(UIManagerScript.uiManagerScript.resultScreenPrefab);
		UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.storeScreenPrefab);
		
	}
	//===============================================================================================
	
	//===============================================================================================
	public void restartButtonClicked(){
		// Besides the menu swap, a restart sets wasRestarted, which ChasingEnemyAI reads to start
		// in the right lane; it also ends the tutorial and unpauses with a time scale of 1.
		PlayerController.wasRestarted = true;
		GameScript.isTutorialOn = false;
		GameScript.resetEntireGame = true;
		UIManagerScript.twinPositionToOutOFScreen(UIManagerScript.uiManagerScript.resultScreenPrefab);
		UIManagerScript.twinPositionToCenterOFScreen(UIManagerScript.uiManagerScript.mainMaenuPrefab);
		GuiButtonManager.pauseEnabled = false;
		Time.timeScale = 1.0f;
		
	}

	//===============================================================================================
}
