using UnityEngine;

public class LogoScreenScript : MonoBehaviour {

	public int seconds;
	float startTime;
	float elapsedTime;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		elapsedTime = Time.time - startTime;
		// Strictly greater, so the scene switch waits until more than seconds have passed.
		if(elapsedTime > seconds){
			Application.LoadLevel(1);		
		}
	}
}
