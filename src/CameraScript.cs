/*
 * Moves the game camera, which advances by GameScript.gameSpeed each frame while the player runs.
 * Update picks one behaviour in priority order: a one-off direct placement, a restart to the
 * recorded start pose, the end cutscene, the opening orbit with its 3-2-1 countdown, then normal
 * following. Normal following eases toward fixed offsets for falls and tracks lane changes in
 * fixed steps. It also rises for gliders, punches and jumps. Most controls are public static flags
 * set from outside. Two coroutines fade the AudioSource volume toward set limits.
 */
using UnityEngine;
using System.Collections;

public class CameraScript: MonoBehaviour
{
	public GameObject readySetGoTextObject;
	public static UILabel readySetGoTextLabel;
	
	/// <summary>
	/// Lane changes stop exactly on these x values, chosen from PlayerController.lane.
	/// </summary>
	float laneLeftX=-13f;
	float laneCenterX=0f;
	float laneRightX=13f;
	float targetLaneX;
	
	/// <summary>
	/// Height and z offsets from the player; negative z places the camera behind the player's
	/// forward travel.
	/// </summary>
	float cameraY=23f,cameraZ=-30f,cameraPitZ=-25f,camerafallBackZ=-25f;
	float cameraJumpY=30f;
	float cameraDownY=2;
	float cameraGliderY=100f;
	float cameraBottomY =20f;
	
	public static float laneChangingSpeed=0.1f;
	public static float gliderMoveUpSpeed=1.75f;
	
	Quaternion cameraRotation;
	Quaternion cameraGliderRotation;
	/// <summary>
	/// Static and recorded in Start, so ResetCamera restores the pose the camera had when the scene
	/// began.
	/// </summary>
	static Quaternion startCameraRotation;
	static Vector3 startCameraPostion;
	
	public static float rotateSpeed= 1f;
	
	public static bool resetCameraY=false;
	public static bool cameraSet=false;
	public static bool rotateCamera=false;
	public static bool restartCamera=false;
	public static bool moveCameraDown=false;
	
	public GameObject endCutRotation;
	
	public static 	AudioListener audioListener;
	public static    AudioSource audioSource;
	
	public static CameraScript cameraScriptObject;
	
	void Awake()
	{
		// Set in Awake so the static references exist before scene Start methods run.
		cameraScriptObject=this;
		audioListener= gameObject.GetComponent<AudioListener>();
		audioSource= gameObject.GetComponent<AudioSource>();
	}
	
	public float volMaxLimit; 
	public float volMinLimit; 
	public float volChangeRate; 
	
	void Start () 
	{	
		// These overwrite any inspector values; with both limits at 0.7, a fade only brings the
		// volume back to 0.7.
		volMaxLimit = 0.7f;
		volMinLimit = 0.7f; 
		volChangeRate = 4.0f; 
		readySetGoTextLabel=readySetGoTextObject.GetComponent<UILabel>();
		readySetGoTextLabel.text=string.Empty;	
		
		
		audioSource.volume = volMaxLimit;
		if(PlayerController.wasRestarted)
		{
			// On a restart, the music plays only when SoundManager.soundManager.state is false.
			if(!SoundManager.soundManager.state)
				audioSource.Play();
			
		}
		
		
		cameraRotation=Quaternion.Euler(15f,0,0);
		cameraGliderRotation=Quaternion.Euler(30f,0,0);
		startCameraPostion=transform.position;
		startCameraRotation=transform.rotation;
		
		cameraSet=false;
	}
	
	public static bool directSet;
	void Update ()
	{
		if(PlayerController.playerRun)
		{
			transform.Translate(Vector3.forward *GameScript.gameSpeed,Space.World);
		}
		
		// The branches are exclusive and checked in priority order; directSet is one-shot and is
		// cleared before use.
		if(directSet)
		{	
			directSet=false;
			DirectSetPos();
		}
		else if(restartCamera)
		{
			ResetCamera();
		}
		else if(PlayerController.state==PlayerController.CharacterState.EndCutscene)
		{
			// endCutRotation's position acts as an offset from a point 7.5 ahead of the player,
			// and its rotation is copied as is.
			transform.position= new Vector3(PlayerController.playerX,PlayerController.playerY,PlayerController.playerZ + 7.5f)+endCutRotation.transform.position;
			
			transform.rotation=endCutRotation.transform.rotation;
		}
		else if(!cameraSet && PlayerController.playerRun)
		{	
			// The orbit ends at yaw 358 (359 minus rotateSpeed 1) and height 23. Then x eases 30%
			// per frame toward 0 while "1" shows. Unity's Vector3 equality is approximate, so the
			// easing finishes: the label clears, cameraSet is set and
			// GameScript.SetNewGameVariables runs once.
			if(transform.position.y>=cameraY && transform.eulerAngles.y >= 359-rotateSpeed)
			{	
				transform.position=Vector3.Lerp(transform.position,new Vector3(0,cameraY,transform.position.z),0.3f);
				readySetGoTextLabel.text="1";
				if(transform.position==	new Vector3(0,cameraY,transform.position.z))
				{
					cameraSet=true;
					readySetGoTextLabel.text=string.Empty;
					GameScript.SetNewGameVariables();
				}
			}
			else
			{ 
				if(transform.eulerAngles.y > 240)
				{
					readySetGoTextLabel.text="3";
				}
				
				// Both checks run each frame, so above 300 degrees "2" overwrites "3".
				if(transform.eulerAngles.y > 300)
				{
					readySetGoTextLabel.text="2";
				}
				
				// Orbits the player by rotateSpeed degrees per frame while rising 0.2 per frame
				// until it reaches cameraY.
				if(transform.eulerAngles.y <= 359-rotateSpeed)
					transform.RotateAround(new Vector3(PlayerController.playerX,PlayerController.playerY,PlayerController.playerZ),Vector3.up,rotateSpeed); 
				
				if(transform.position.y<cameraY)
					transform.Translate(Vector3.up*0.2f,Space.Self);
			}
		}
		else if(cameraSet)
		{	
			// Fall states ease 10% per frame toward a point 10 above the player and return,
			// skipping lane and height tracking; a stopped game skips them too.
			if(PlayerController.state==PlayerController.CharacterState.FallBack || PlayerController.state==PlayerController.CharacterState.FallInPit ||
				PlayerController.state==PlayerController.CharacterState.EnemyHit)
			{	
				transform.position=Vector3.Lerp(transform.position,new Vector3(PlayerController.playerX,PlayerController.playerY+10f,PlayerController.playerZ+cameraPitZ),0.1f);
				return;
			}
			else if(PlayerController.state==PlayerController.CharacterState.FallStumble)
			{	
				transform.position=Vector3.Lerp(transform.position,new Vector3(PlayerController.playerX,PlayerController.playerY+10f,PlayerController.playerZ),0.1f);
				return;
			}
			else if(PlayerController.state==PlayerController.CharacterState.FallFront)
			{	
				transform.position=Vector3.Lerp(transform.position,new Vector3(PlayerController.playerX,PlayerController.playerY+10f,PlayerController.playerZ+camerafallBackZ),0.1f);
				return;
			}
			else if(GameScript.gameSpeed==0)
				return;
			
			
			if(!PlayerController.gliderActivated)
				transform.rotation=Quaternion.Lerp(transform.rotation,cameraRotation,0.1f);
			
			
			if(PlayerController.lane==PlayerController.Lane.Center)
				targetLaneX=laneCenterX;
			else if(PlayerController.lane==PlayerController.Lane.Left)
				targetLaneX=laneLeftX;
			else if(PlayerController.lane==PlayerController.Lane.Right)
				targetLaneX=laneRightX;
			
			// Each call steps toward targetLaneX and clamps, so the camera settles on the player's
			// lane.
			if(PlayerController.changeLaneToLeft) 
				MoveLeft();
			if(PlayerController.changeLaneToRight) 
				MoveRight();
			
			
			
			// Only one height behaviour applies per frame: moving down first, then glider or
			// punch, then fall/land, then the jump reset, then the jump rise.
			if(moveCameraDown)
				MoveCameraDown();
			else if(PlayerController.gliderActivated || PlayerController.state==PlayerController.CharacterState.Punch)
			{	MoveUpGlider();
				transform.position=Vector3.Lerp(transform.position,new Vector3(PlayerController.playerX,transform.position.y,transform.position.z),0.1f);
			}
			else if(PlayerController.state==PlayerController.CharacterState.Fall || PlayerController.state==PlayerController.CharacterState.Land)
			{
				ResetCameraYGlider();
				transform.position=Vector3.Lerp(transform.position,new Vector3(PlayerController.playerX,transform.position.y,transform.position.z),0.1f);
			}
			else if(resetCameraY)
				ResetCameraYJump();
				
			else if(PlayerController.state==PlayerController.CharacterState.Jump || PlayerController.state==PlayerController.CharacterState.JumpRotate)
			{	
				MoveUpJump();
			}
			
		}
	}
	
	public void MoveRight()
	{		
		// Steps laneChangingSpeed per frame and clamps at the target; at the default 0.1, going
		// from 0 to 13 takes 130 frames.
		transform.Translate(Vector3.right * laneChangingSpeed ,Space.World);
		if(transform.position.x>targetLaneX)
			transform.position =new Vector3(targetLaneX,transform.position.y,transform.position.z);
	}	
	
	
	public void MoveLeft()
	{		
		transform.Translate(-Vector3.right * laneChangingSpeed ,Space.World);
		if(transform.position.x<targetLaneX)
			transform.position =new Vector3(targetLaneX,transform.position.y,transform.position.z);
	}
	
	public void MoveDown()
	{		
		transform.Translate(-Vector3.up * laneChangingSpeed ,Space.World);
		if(transform.position.y<cameraBottomY)
			transform.position =new Vector3(transform.position.x,cameraBottomY,transform.position.z);
	}
	
	public void MoveUpJump()
	{	
		// Rises a quarter of laneChangingSpeed per frame, 0.025 by default, capped at cameraJumpY
		// 30.
		transform.Translate(Vector3.up*(laneChangingSpeed/4) ,Space.World);
		if(transform.position.y>cameraJumpY)
			transform.position =new Vector3(transform.position.x,cameraJumpY,transform.position.z);
	}
	
	public void ResetCameraYJump()
	{
		transform.position=Vector3.Lerp(transform.position,new Vector3(transform.position.x,cameraY,PlayerController.playerZ+cameraZ),0.1f);
	}
	
	public void DirectSetPos()
	{
		transform.position=new Vector3(0,cameraY,PlayerController.playerZ+cameraZ);
		transform.rotation=cameraRotation;
	}
	
	public void MoveUpGlider()
	{
		
		// Eases only 3% per frame toward height 100, 20 behind the player, while the pitch eases
		// toward 30 degrees.
		transform.position=Vector3.Lerp(transform.position,new Vector3(0,cameraGliderY,PlayerController.playerZ-20f),0.03f);
		transform.rotation=Quaternion.Lerp(transform.rotation,cameraGliderRotation,0.1f);
		
	}
	
	public void ResetCameraYGlider()
	{
		transform.position=Vector3.Lerp(transform.position,new Vector3(0,cameraY,PlayerController.playerZ+cameraZ),0.1f);
		// Unlike the fixed 0.1 elsewhere, the rotation here eases at a frame-time rate.
		transform.rotation=Quaternion.Lerp(transform.rotation,cameraRotation,Time.deltaTime);
	}
	
	public void MoveCameraDown()
	{
		transform.position=Vector3.Lerp(transform.position,new Vector3(transform.position.x,cameraDownY,PlayerController.playerZ+cameraPitZ),0.1f);
	}
	
	
	void ResetCamera()
	{
		transform.rotation=startCameraRotation;
		transform.position=startCameraPostion;
		// Clearing cameraSet makes the following frames replay the opening orbit and countdown.
		restartCamera=false;
		cameraSet=false;
	}
	
	
	public void incVolHandler(){
		// Both fades are stopped before one starts, so only one runs at a time; StopCoroutine by
		// name works because they are started by name.
		StopCoroutine("decVolCO"); 
		StopCoroutine("incVolCO");
		StartCoroutine("incVolCO"); 
	}
	
	public void decVolHandler(){
		StopCoroutine("decVolCO"); 
		StopCoroutine("incVolCO");
		StartCoroutine("decVolCO"); 
	}
	
	IEnumerator incVolCO(){
		while(true){ 
			// Each frame closes volChangeRate × deltaTime of the gap, e.g. 4 × 0.016 ≈ 6.4%.
			// Mathf.Lerp clamps t at 1, so one long frame jumps straight to the limit.
			if(audioSource.volume < volMaxLimit) 
			{
				audioSource.volume = Mathf.Lerp(audioSource.volume, volMaxLimit, volChangeRate * Time.deltaTime); 
				yield return null; 
			}else{ 
				break; 
			}		
		} 
		yield break;
	}
	
	IEnumerator decVolCO(){
		while(true) 
		{ 
			// Mirrors incVolCO, easing down toward volMinLimit and ending once the volume is no
			// longer above it.
			if(audioSource.volume > volMinLimit)
			{ 
				audioSource.volume = Mathf.Lerp(audioSource.volume, volMinLimit, volChangeRate * Time.deltaTime); 
				yield return null;	
			}else{ 
				break; 
			}
		} 
		yield break;
	}	
}
