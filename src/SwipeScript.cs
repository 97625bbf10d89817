/*
 * Turns a quick touch stroke into one movement flag on PlayerController. Began records the start
 * time and position, Canceled voids the stroke, and Ended sorts it by its dominant axis into
 * right, left, jump or slide; jump and slide also raise GameScript objective counters.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour
{	
	/// <summary>
	/// All touches share one start position and time, so a Began on a second finger replaces the
	/// first finger's start.
	/// </summary>
	Vector2 fingerStartPos = Vector2.zero; 
	float fingerStartTime = 0.0f;
	bool isSwipe = false;
	int tapCount = 0;
	private float minSwipeDist = 50.0f;
	private float maxSwipeTime = 0.5f;
		
	void Update()
	{
		
		if (Input.touchCount > 0)
		{
				
			foreach(Touch touch in Input.touches)
			{
					
				switch(touch.phase)
				{
					case TouchPhase.Began:
											
						isSwipe = true;					
						fingerStartTime = Time.time;
						fingerStartPos = touch.position;
						break;
				 
					case TouchPhase.Canceled: 											
						isSwipe = false;			
						break;
				 
					case TouchPhase.Ended:
						
						float gestureTime = Time.time - fingerStartTime;
						float gestureDist = (touch.position - fingerStartPos).magnitude;
						 
						// Both limits must hold: 120 pixels in 0.3 seconds counts, but the same
						// stroke in 0.6 seconds, or a 40-pixel stroke, is ignored.
						if(isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
						{
							Vector2 direction = touch.position - fingerStartPos;
							Vector2 swipeType = Vector2.zero;
							 
							// The larger axis wins and ties go vertical, so (80, -30) gives right
							// and (-40, 90) gives up.
							if( Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
							{
								swipeType = Vector2.right * Mathf.Sign(direction.x); 								
							}
							else
							{
								swipeType = Vector2.up * Mathf.Sign(direction.y); 								
							}
						
							if(swipeType.x != 0.0f)
							{
								if(swipeType.x > 0.0f)
								{	
									tapCount=0;
									PlayerController.touchRight = true;
									Debug.Log("RIGHT");
								}	
								else
								{ 
									tapCount=0;
									PlayerController.touchLeft = true;
									Debug.Log("LEFT");
								}										
							}
											
							if(swipeType.y != 0.0f) 
							{								
								if(swipeType.y > 0.0f)
								{
									tapCount=0;	
									PlayerController.touchJump = true;
									GameScript.ObjectiveJumpCounter++;
			
									Debug.Log("UP");
								}
							  	else
								{
									tapCount=0;
									PlayerController.touchSlide = true;
									GameScript.ObjectiveSlideCounter++;
			
									Debug.Log("DOWN");
								}
							}						
						}
						break;
				}
			}
		}		
	}
}
