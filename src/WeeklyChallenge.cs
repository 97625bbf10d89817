/*
 * Two button handlers slide this panel off screen and bring in either the main menu or the result
 * screen through UIManagerScript.
 */
using UnityEngine;

public class WeeklyChallenge : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		
	}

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
