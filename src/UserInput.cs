using UnityEngine;

/// <summary>
/// Reads a single touch, turns long enough moves into PlayerController direction flags, and walks
/// the tutorial steps.
/// </summary>
public class UserInput : MonoBehaviour {
	
	
	#region Fields
	public static UserInput Instance;
	
	/// <summary>
	/// Specifies if the screen has been touched.
	/// </summary>
	public static bool ScreenTouched;
	
	/// <summary>
	/// Specifys if touch controls are enabled or disabled.
	/// </summary>
	private bool enabled = false;
	
	/// <summary>
	/// Specifies wheter the player is currently swiping or not.
	/// </summary>
	private bool IsSwiping = false;
	
	/// <summary>
	/// The point of the last swipe.
	/// </summary>
	private Vector2 LastSwipePoint = Vector2.zero;
	
	/// <summary>
	/// The count of player taps.
	/// </summary>
	private int tapCount = 0;
	
	/// <summary>
	/// The time until a double tap times out.
	/// </summary>
	private float doubleTapTimeout = 1.0f;
		
	/// <summary>
	/// The ignore tap timeout. If a timeout is configured then all taps are ignored until the timeout is over.
	/// Used when the player does a swipe. To prevent not wanted swipe-up-taps. 
	/// </summary>
	private float ignoreTapTimeout = 0.0f;
	
	/// <summary>
	/// The height bound being monitored for slide/jump swipes;
	/// </summary>	
	private float heightBound = 100.0f;
	
	/// <summary>
	/// The width bound being monitored for left/right swipes;
	/// </summary>	
	private float widthBound = 50.0f;
	
	/// <summary>
	/// Global variable of screen height to specify touchpad or swipe handlebar;
	/// </summary>	
	private float height;
	
	/// <summary>
	/// Global variable of screen width to specify touchpad or swipe handlebar;
	/// </summary>	
	private float width;
	/// <summary>
	/// Inner edges of the swipe area, set in Start as screen size minus the bounds. A 1280x720
	/// screen gives 1230 and 620.
	/// </summary>
	private float widthMax;
	private float heightMax;

	/// <summary>
	/// The interval in which the Unity accelerometer updates. We need it for the low pass
	/// filter implementations to generate precise values for player tilts.
	/// </summary>	
	public float AccelerometerUpdateInterval = 1.0f / 60.0f;
  
  	/// <summary>
  /// The low pass kernel width in seconds. Determines the fiterings strengh.
  /// </summary>
  	public float LowPassKernelWidthInSeconds = 0.1f;

   	/// <summary>
	/// Low pass filter value of the accelerometer.
  	/// </summary> 
  	private Vector3 LowPassValue = Vector3.zero;
	
	/// <summary>
	/// Higher sensitivity shortens the minimum swipe. A value of 1 gives a base modifier of 0.75,
	/// and 0 gives 2.0.
	/// </summary>
	public static float Sensitivity = 1f;

	#endregion
	
	#region Methods
	//Called when the inputcontroller gets loaded
	void Start () 
	{
		Instance = this;
		enabled = true;
		height=Screen.height;
		width=Screen.width;
		widthMax=width - widthBound;
		heightMax = height - heightBound;
		ScreenTouched = false;
	}
	
	
	
	/// <summary>
	/// Updates the input state every update call, if the player is alive.
	/// </summary>
	void Update () 
	{
		// While the tutorial is unfinished the death and pause check is skipped, so gestures can
		// still answer a tutorial step while gameSpeed is 0.
		if(GameScript.isTutorialOn == true && AnimTriggers.tutorialComplete == false) // if tutorial is on we disable all pausing
		{
		}
		else // else we pause according to the normal game
		{
			if(PlayerController.playerDied == true || GameScript.gameSpeed == 0) // if player is dead or if speed of the game is 0 (game is paused) we return so that taps and swipes are not allowed
			{
				return;
			}
		}

		if(UIManagerScript.currentPage == 6) // if the current page is that of level ending then we return so that no taps and swipes are allowed
		{
			return;
		}
		if((UnityEngine.Input.touches.Length == 1))
		{
			Touch t = UnityEngine.Input.touches[0];
			float x = t.position.x;
			float y = t.position.y;


			if (t.phase == TouchPhase.Began)
			{
				//code for touch began
				TouchBegan(UnityEngine.Input.touches[0].position);
				
			}
	

			// Began is accepted anywhere, but a move inside the outer margins ends the swipe until
			// the next touch begins.
			if (t.phase == TouchPhase.Moved)
			{	
				//code for touch moved
							
				if(x > widthBound && x < widthMax && y > heightBound && y < heightMax){
					
					TouchMoved(UnityEngine.Input.touches[0].position);	
				}
				else
				{
						IsSwiping = false;
				}
				
			}
		}		
		
		//Reset the double tap timeout
		if(doubleTapTimeout > 0)
			doubleTapTimeout -= Time.smoothDeltaTime;
		
		if(doubleTapTimeout <= 0)
		{
			tapCount = 0;
			doubleTapTimeout = 0;		
		}
		//Reset the ignore tap timeout
		if(ignoreTapTimeout > 0)
			ignoreTapTimeout -= Time.smoothDeltaTime;
			
	//tutorial
		if(GameScript.isTutorialOn == true && AnimTriggers.tutorialComplete == false)
		{
			
			// check logic if the touch is correct then swhich to the next tutorial state and then play the animation
			if(GameScript.gameSpeed != 0)
			{
			
				// During the tutorial, gestures made while the game runs are discarded; they count
				// only while the game is stopped at a step.
				PlayerController.touchJump = false;
				PlayerController.touchSlide = false;
				PlayerController.touchLeft = false;
				PlayerController.touchRight = false;
				PlayerController.touchAttack = false;
				
				return;
			}
			// Steps must be answered in the order right, left, jump, slide. A wrong gesture clears
			// every flag and keeps the step, and slide marks the tutorial complete.
			if(PlayerController.touchJump == true || PlayerController.touchSlide == true || PlayerController.touchLeft == true || PlayerController.touchRight == true || PlayerController.touchAttack == true)
			{
			
				if(AnimTriggers.currenTutorialState == AnimTriggers.TUT_RIGHT)
				{
					if(PlayerController.touchRight == true)
					{
						AnimTriggers.currenTutorialState =AnimTriggers.TUT_LEFT;
						
					}
					else
					{
						PlayerController.touchJump = false;
						PlayerController.touchSlide = false;
						PlayerController.touchLeft = false;
						PlayerController.touchRight = false;
						PlayerController.touchAttack = false;
						
						return;
					}
				}
				else if(AnimTriggers.currenTutorialState == AnimTriggers.TUT_LEFT)
				{
					if(PlayerController.touchLeft == true)
					{
						AnimTriggers.currenTutorialState =AnimTriggers.TUT_JUMP;
					}
					else
					{
						PlayerController.touchJump = false;
						PlayerController.touchSlide = false;
						PlayerController.touchLeft = false;
						PlayerController.touchRight = false;
						PlayerController.touchAttack = false;
						
						return;
					}
				}
				else if(AnimTriggers.currenTutorialState == AnimTriggers.TUT_JUMP)
				{
					if(PlayerController.touchJump == true)
					{
						AnimTriggers.currenTutorialState =AnimTriggers.TUT_ROLL;
					}
					else
					{
						PlayerController.touchJump = false;
						PlayerController.touchSlide = false;
						PlayerController.touchLeft = false;
						PlayerController.touchRight = false;
						PlayerController.touchAttack = false;
						
						return;
					}
				}
				else if(AnimTriggers.currenTutorialState == AnimTriggers.TUT_ROLL)
				{
					if(PlayerController.touchSlide == true)
					{
						AnimTriggers.currenTutorialState = AnimTriggers.TUT_PUNCH;
						AnimTriggers.tutorialComplete = true;
						
					}
					else
					{	
						PlayerController.touchJump = false;
						PlayerController.touchSlide = false;
						PlayerController.touchLeft = false;
						PlayerController.touchRight = false;
						PlayerController.touchAttack = false;
						
						return;
					}
				}
				//to find out wether to pause the game from tutorial or normal pause
				GuiButtonManager.pausedDueToCollisionWithTutorial = false; 
				 GuiButtonManager.pauseEnabled = false; 
					
				// A correct gesture resumes play and leaves its flag set.
				Time.timeScale = 1;							
				GameScript.gameSpeed = 1;
				// Seconds since the start of the current hour, 0 to 3599, so 10:05:30 gives 330.
				GuiButtonManager.currentTimeForPause =	 System.DateTime.Now.Second + System.DateTime.Now.Minute*60;
			}
		}	

	}
	
	/// <summary>
	/// Starts a new swipe if conditions are met.
	/// </summary>
	/// <param name='touchPoint'>
	/// the first point of the new swipe
	/// </param>
	public void TouchBegan(Vector2 touchPoint)
	{
		//Start a new swipe and store the startingpoint
		IsSwiping = true;
		LastSwipePoint = touchPoint;
		
		// Taps are counted only once the ignore timeout has run out. Each counted tap restarts it
		// at 1 second, and the first tap also starts the 1-second double-tap window.
		if (ignoreTapTimeout <= 0)
		{
			if(tapCount == 0)
				doubleTapTimeout = 1;
			
			tapCount++;
			if(tapCount == 2)
			{
				DoubleTap();
				tapCount = 0;
			}
	
			ignoreTapTimeout =1;
		}			
	}
	
	/// <summary>
	/// Handles the move of the users finger while touching the screen.
	/// </summary>
	/// <param name='touchPoint'>
	/// the new finger position
	/// </param>
	public void TouchMoved(Vector2 touchPoint)
	{
		// This reads the private enabled field declared here, which hides Behaviour.enabled and is
		// set in Start.
		if (!enabled)
		{
			return;
		}

		if (!IsSwiping)
		{
			return;
		}
		
		//calculate dynamic swipeLengths based on screen resolution
		float swipeModifier = (1 - Sensitivity) * 1.25f + 0.75f;
		// A dpi of 0 means unknown and leaves the length unscaled. At sensitivity 1 and 300 dpi,
		// 0.75 / 300 * 150 = 0.375, so a swipe needs 7.5 pixels.
		if(Screen.dpi != 0)
			swipeModifier = swipeModifier/Screen.dpi *150;

		float minimumSwipeLength = 20 * swipeModifier;			

		// Check if the swipe has the minimum length to be worth to calculate the swipe
		float swipeDistance = Vector2.Distance(touchPoint, LastSwipePoint);
		// Distance is measured from the touch-down point, which Moved does not update, so slow
		// moves add up until the threshold is crossed.
		if (swipeDistance < minimumSwipeLength)
		{
			return;
		}
		
		
		//calculate the swipe direction
		Vector2 delta = touchPoint - LastSwipePoint;
		delta.Normalize();

			// Calculate the angle of the swipe 
		float angle = (Mathf.Atan2(1, 0) - Mathf.Atan2(delta.y, delta.x)) * Mathf.Rad2Deg;
		
		// Angle runs clockwise from straight up: up 0, right 90, down 180, left 270. Negative
		// results such as -90 for left wrap into 0 to 360.
		if (angle < 0)
		  angle += 360f;

		
		//adjust angle if the player is currently tilting the device
		float accelerometerForceX = GetAccelerometerForceX() * -2f;
		
		// The tilt shifts all four 90-degree sectors by twice the filtered y, so a filtered y of
		// 0.5 moves each boundary by 1 degree.
		if (((angle > (315 + accelerometerForceX)) || (angle <= (45 + accelerometerForceX))))
		{
			//jump
			IsSwiping = false;
			tapCount = 0;
			PlayerController.touchJump = true;
			
		}			
		else if ((angle > (135 + accelerometerForceX)) && (angle <= (225 + accelerometerForceX)))
		{
			//slide
			IsSwiping = false;
			tapCount = 0;
			PlayerController.touchSlide = true;
		}					
		else if ((angle > (45 + accelerometerForceX)) && (angle <= (135 + accelerometerForceX)))
		{
			//right
			IsSwiping = false;	
			tapCount = 0;
			PlayerController.touchRight = true;
		}				
		else if ((angle > (225 + accelerometerForceX)) && (angle <= (315 + accelerometerForceX)))
		{
			//left
			IsSwiping = false;
			tapCount = 0;
			PlayerController.touchLeft = true;				
		}
	}
	
	/// <summary>
	/// Handle a double tap.
	/// </summary>
	void DoubleTap ()
	{
		if (IsSwiping)
		{
			return;
		}
	}
		
	/// <summary>
	/// Gets the accelerometer force in horizontal direction.
	/// </summary>
	/// <returns>
	/// the accelerometer force
	/// </returns>
	public float GetAccelerometerForceX()
	{
		//Create the low pass filter value
		float LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
    	// With the defaults the factor is (1/60)/0.1, about 0.17. Each call, not each frame, moves
    	// the value a sixth of the way to the current reading.
    	LowPassValue = Vector3.Lerp(LowPassValue, Input.acceleration, LowPassFilterFactor);

		return -LowPassValue.y;
	}

   public Vector2 GetTouchPosition()
   {
      Vector2 touchPos = Vector2.zero;
   
      if(Input.touchCount > 0)
      {
         touchPos = Input.touches[0].position;
      }
   
      return touchPos;
	}
	#endregion
}
