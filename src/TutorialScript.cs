/*
 * Shows a tutorial object for lastForSec seconds. Start saves the current local position, moves
 * the object off screen and disables the rotation tween, so Start must run before startTutorial.
 * startTutorial restores the position, enables the tween and starts the timer. Update calls
 * stopTutorial once the elapsed time passes the limit.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
    public GameObject rotationalObject;
    TweenRotation tweenRotation;
    public int lastForSec;
    float startTime;
    float msElapsed;
    bool startPlaying;
    Vector3 tutorialPos;
    Vector3 outOfScreenPos;

    public static TutorialScript tutorialScript;
	// Use this for initialization
	void Start () 
    {
        tutorialScript = this;
        tutorialPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        // Raises y by twice the screen height, e.g. 2160 on a 1080-pixel screen.
        outOfScreenPos = new Vector3(transform.localPosition.x, transform.localPosition.y + Screen.height*2, transform.localPosition.z);
        tweenRotation = rotationalObject.GetComponent<TweenRotation>();
        tweenRotation.enabled = false;
        transform.localPosition = outOfScreenPos;


	}
	
	// Update is called once per frame
	void Update () 
    {
        if (startPlaying)
        {
            // Holds seconds, because Time.time counts seconds.
            msElapsed = Time.time - startTime;
            // With lastForSec 5 and a start at 10.0, the tutorial stops on the first frame after
            // 15.0.
            if (msElapsed > lastForSec)
            {
                stopTutorial();
            }
                
        }
	}

    public void resetTimer()
    {
        startTime = Time.time;
        msElapsed = 0;
    }

    public void startTutorial()
    {
        transform.localPosition = tutorialPos;
        tweenRotation.enabled = true;
        startPlaying = true;
        resetTimer();
    }

    public void stopTutorial()
    {
        transform.localPosition = outOfScreenPos;
        tweenRotation.enabled = false;
        startPlaying = false;
    }

}
