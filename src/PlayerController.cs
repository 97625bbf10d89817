/*
 * Moves the runner and turns the static flags that other scripts and the touch input set into its
 * states and clips. Each frame of a live run, Update first takes at most one hit flag, ending the
 * run through Die or starting a stumble, then shows one collect effect, then calls Move while the
 * game speed is above zero. Move advances z, starts jumps and rolls and slides toward the lane.
 * Update then writes the static position back to the transform.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public enum CharacterState
	{
		Run,
		Jump,
		JumpRotate,
		Roll,
		SlideLoop,
		Punch,
		Fall,
		Land,
		Glider,
		StartCutscene,
		EndCutscene,
		FallBack,
		FallFront,
		FallInPit,
		FallStumble,
		EnemyHit
	}
	
	public enum Lane
	{
		Left,
		Center,
		Right
	}
	
	public static float laneLeftX=-13f;
	public static float laneCenterX=0f;
	public static float laneRightX=13f;
	public static float laneChangingSpeed=1f;
	
	public static float playerX,playerY,playerZ;
	public static Lane lane;
	public static CharacterState state;
	
	public static bool playerRun,playerDied,wasRestarted,reviving,endCutscene,playerLookBack;
	public static bool touchLeft,touchRight,touchJump,touchSlide,touchAttack;
	public static bool changingLane,changeLaneToLeft,changeLaneToRight;
	public static bool fallBack,vehicleHit,fallFront,fallInPit,enemyHit,fallStumble,stumble,enemyChasing;
	public static bool collectCoin,collectMagnet,collectDiamond;
	public static bool bikeActivated,boostActivated,gliderActivated,magnetActivated,diamondActivated,glider,skates;
	public static float effectTime,positionWhenMagnetActivated,timeSinceDiamondActivated;
	public static Vector3 pitPosition;
	
	public GameObject bike;
	public particleHandler collectEffect;
	
	Animation player;
	
	/// <summary>
	/// Statics outlive a scene reload, so Start clears them here; wasRestarted, pitPosition and the
	/// effect timers keep their values.
	/// </summary>
	void Start()
	{
		player=GetComponent<Animation>();
		laneChangingSpeed=1f;
		lane=Lane.Center;
		state=CharacterState.Run;
		playerRun=playerDied=reviving=endCutscene=playerLookBack=false;
		touchLeft=touchRight=touchJump=touchSlide=touchAttack=false;
		changingLane=changeLaneToLeft=changeLaneToRight=false;
		fallBack=vehicleHit=fallFront=fallInPit=enemyHit=fallStumble=stumble=enemyChasing=false;
		collectCoin=collectMagnet=collectDiamond=false;
		bikeActivated=boostActivated=gliderActivated=magnetActivated=diamondActivated=glider=skates=false;
		playerX=transform.position.x;
		playerY=transform.position.y;
		playerZ=transform.position.z;
	}
	
	void Update()
	{
		if(!playerRun || playerDied)
			return;
		
		// Only the first set hit flag in this order is taken, and Die clears the six fatal ones,
		// so a bus and a gate in the same frame give FallBack.
		if(fallBack || vehicleHit)
			Die(CharacterState.FallBack,"fall_back");
		else if(fallFront)
			Die(CharacterState.FallFront,"fall_front");
		else if(fallInPit)
		{
			playerX=pitPosition.x;
			playerZ=pitPosition.z;
			Die(CharacterState.FallInPit,"fall_in_pit");
		}
		else if(enemyHit)
			Die(CharacterState.EnemyHit,"enemy_hit");
		else if(fallStumble)
		{
			ChasingEnemyAI.enemyCapture=true;
			Die(CharacterState.FallStumble,"fall_stumble");
		}
		else if(stumble)
		{
			// A stumble is not fatal: clearing it makes the clip play once, and enemyChasing stays
			// set.
			stumble=false;
			enemyChasing=true;
			player.Play("stumble");
		}
		
		if(collectCoin || collectMagnet || collectDiamond)
		{
			collectCoin=collectMagnet=collectDiamond=false;
			collectEffect.turnOn();
		}
		
		// Touch flags are cleared only in Move, so taps made while the speed is zero stay pending
		// until it rises.
		if(!playerDied && GameScript.gameSpeed>0)
			Move();
		transform.position=new Vector3(playerX,playerY,playerZ);
	}
	
	void Move()
	{
		playerZ+=GameScript.gameSpeed;
		
		// A second left tap is ignored until the current left shift arrives, but a right tap can
		// reverse it; from Right, two quick lefts reach only Center.
		if(touchLeft && !changeLaneToLeft)
			MoveLeft();
		if(touchRight && !changeLaneToRight)
			MoveRight();
		if(touchJump)
		{
			state=CharacterState.Jump;
			player.Play("jump");
		}
		if(touchSlide)
		{
			state=CharacterState.Roll;
			player.Play("roll");
		}
		touchLeft=touchRight=touchJump=touchSlide=false;
		
		// A jump or roll goes back to run when its clip ends; a Run whose clip has stopped
		// restarts it.
		if((state==CharacterState.Jump && !player.IsPlaying("jump")) || (state==CharacterState.Roll && !player.IsPlaying("roll")) || (state==CharacterState.Run && !player.isPlaying))
		{
			state=CharacterState.Run;
			player.Play("run");
		}
		
		float laneX=lane==Lane.Left ? laneLeftX : lane==Lane.Right ? laneRightX : laneCenterX;
		// The runner slides laneChangingSpeed units a frame; at 1, Center (0) to Right (13) takes
		// 13 frames, and the change flags clear only on arrival.
		playerX=Mathf.MoveTowards(playerX,laneX,laneChangingSpeed);
		if(playerX==laneX)
			changingLane=changeLaneToLeft=changeLaneToRight=false;
	}
	
	void Die(CharacterState deathState,string clip)
	{
		fallBack=vehicleHit=fallFront=fallInPit=enemyHit=fallStumble=false;
		state=deathState;
		playerDied=true;
		player.Play(clip);
		if(CrashEffectScript.crashEffect!=null)
			CrashEffectScript.playCrash();
	}
	
	public void MoveLeft()
	{
		// At the outer lane a tap does nothing and sets no change flags.
		if(lane==Lane.Left)
			return;
		lane=lane==Lane.Right ? Lane.Center : Lane.Left;
		changingLane=true;
		changeLaneToLeft=true;
		changeLaneToRight=false;
	}
	
	public void MoveRight()
	{
		if(lane==Lane.Right)
			return;
		lane=lane==Lane.Left ? Lane.Center : Lane.Right;
		changingLane=true;
		changeLaneToRight=true;
		changeLaneToLeft=false;
	}
	
	public void DestroyBike()
	{
		bikeActivated=false;
		bike.SetActiveRecursively(false);
	}
}
