using UnityEngine;

public class PathObject : MonoBehaviour
{
	// true while a run is on, so the coins, enemies and copters on this path run, and reset, with it
	public bool activated=false;
	
	void Update()
	{
		activated=PlayerController.playerRun;
	}
}
