/*
 * Decides what happens when the player's collider hits something, choosing the outcome from the
 * other object's name. Guards return first for a dead player, falling, gliding, landing, cutscene,
 * punching or reviving states, and for an active boost. With the bike active, any hit except an
 * attacking enemy costs the bike instead of the run. Otherwise each obstacle kind does one of two
 * things. It can stop the run by setting GameScript.gameSpeed to zero and raising one
 * PlayerController flag. For side hits during a lane change, it can instead push the player back
 * with a stumble. Outcomes travel only through those static fields.
 */
using UnityEngine;

public class AnimTriggers:MonoBehaviour
{

	/// <summary>
	/// Name of the tutorial collider the player is expected to reach; the tutorial case compares
	/// the hit object's name with it to decide whether the pause menu is enabled.
	/// </summary>
	public static string currenTutorialState;
	public static bool tutorialComplete=false;
	
		/// <summary>
		/// Names are matched exactly against col.gameObject.name in the switch, so an object whose
		/// name is not listed falls into the default branch and knocks the player back.
		/// </summary>
		const string TRUCK_SLIDE = "truckSlide";
		const string OVERHANG = "OverHang"; 
		const string TRUCK_JUMP="truckJump";
		const string BUS = "bus";
		const string CAR = "car";
		const string NEWS_VAN = "NewsVan";		
		const string GARBAGE_BIN = "GarbageBin";
		const string MANHOLE = "ManHole";
		const string PARKED_TRUCK = "ParkedTruck";
		const string ROAD_BLOCK = "RoadBlock";
		const string SHOPING_KART = "ShopingKart";
		const string GATE_03 = "gate_03_2";
		const string GATE_02 = "gate_02_collider";
		const string CARRIAGE = "Carriage";		
		public const string TUT_RIGHT = "TutorialColliderRight";
	public const string TUT_LEFT = "TutorialColliderLeft";
	public const string TUT_JUMP = "TutorialColliderJump";
	public const string TUT_ROLL = "TutorialColliderRoll";
	public const string TUT_PUNCH = "TutorialColliderPunch";
		/// <summary>
		/// Instantiated objects get Unity's "(Clone)" suffix, so both the spawned name and the
		/// plain name are matched.
		/// </summary>
		const string ATTACKING_ENEMY = "AttackingEnemy(Clone)";
		const string ATTACKING_ENEMY1 = "AttackingEnemy"; 	
		

		
		private bool jumpAttack=false;
		private bool punchAttack=false;
		PlayerController playerController;
		/// <summary>
		/// Kept between collisions, so the bus case, which assigns it only when obsX differs from
		/// laneCenterX, leaves the lane from an earlier hit when they are equal.
		/// </summary>
		PlayerController.Lane ObstacleLane;
	
	[SerializeField]
		public AudioClip punchSound;
		[SerializeField]
		public AudioClip impact;
		[SerializeField]
		public AudioClip powerUp;
		[SerializeField]
		public AudioClip heliCopmet;
		[SerializeField]
		public AudioClip vendorCart;
		[SerializeField]
		public AudioClip pkLaugh;
	
	
		void Start()
	{
		// Looks up the PlayerController on this same GameObject; MoveLeft, MoveRight and
		// DestroyBike are called through this reference.
		playerController =gameObject.GetComponent("PlayerController") as PlayerController;
	}
	
	
	
		void OnCollisionEnter(Collision col)
	{
		if(PlayerController.playerDied)
			return;
		if(PlayerController.state==PlayerController.CharacterState.Fall || PlayerController.state==PlayerController.CharacterState.Glider 
			|| PlayerController.state==PlayerController.CharacterState.EndCutscene || PlayerController.state==PlayerController.CharacterState.StartCutscene
			|| PlayerController.state==PlayerController.CharacterState.Land)
			return;
		if(PlayerController.state==PlayerController.CharacterState.Punch)
			return;
		if(PlayerController.reviving)
			return;
		
		// Read once and used by every lane test in the switch below.
		float obsX = col.gameObject.transform.position.x;
		
		if(PlayerController.boostActivated)
		{
			return;
		}
		
		// Contains matches both "AttackingEnemy" and "AttackingEnemy(Clone)", so enemies still
		// reach the switch. Any other object, tutorial colliders included, destroys the bike and
		// ends the handling here while the run goes on.
		if(PlayerController.bikeActivated && !col.gameObject.name.Contains(ATTACKING_ENEMY1))
		{
			GameScript.ObstacleHitCounter=1;
			playerController.DestroyBike();
			GameScript.callReplacePathsForPowers = true;

			return;
		}
		
		switch(col.gameObject.name)
		{
		case TRUCK_SLIDE:
		case OVERHANG:
		case GARBAGE_BIN:
			// Low obstacles are passed only in SlideLoop or Roll; in any other state the run stops
			// and the player falls back.
			if(PlayerController.state!=PlayerController.CharacterState.SlideLoop && PlayerController.state!=PlayerController.CharacterState.Roll)
			{
				GameScript.gameSpeed=0;
				PlayerController.fallBack=true;
			}	
			break;
			
		// Stops the run whenever this case is reached, whatever the player's state.
		case TRUCK_JUMP:
			GameScript.gameSpeed=0;
			PlayerController.fallBack=true;
			break;
			
		case BUS:
			// No margin here: any x left of laneCenterX counts as Left and any x right of it as
			// Right.
			if(obsX<PlayerController.laneCenterX)
			{
				ObstacleLane = PlayerController.Lane.Left;
			}
			else if(obsX>PlayerController.laneCenterX)
			{
				ObstacleLane = PlayerController.Lane.Right;
			}
			
			if(PlayerController.changingLane)
			{	
				// A rightward lane change with lane at Center and the bus on the left calls
				// MoveLeft and makes the player stumble. If an enemy is chasing, the run stops
				// with fallStumble instead. The next branch mirrors this for the other side.
				if(PlayerController.changeLaneToRight && ObstacleLane==PlayerController.Lane.Left && PlayerController.lane==PlayerController.Lane.Center)
				{	
					playerController.MoveLeft();
					if(!PlayerController.enemyChasing)
					{	
						PlayerController.stumble=true;
					}
					else
					{	 
						GameScript.gameSpeed=0;
						PlayerController.fallStumble=true;
					}
				}
				
				else if(PlayerController.changeLaneToLeft && ObstacleLane==PlayerController.Lane.Right && PlayerController.lane==PlayerController.Lane.Center)
				{	
					playerController.MoveRight();					
					if(!PlayerController.enemyChasing)
					{	
						PlayerController.stumble=true;
					}
					else
					{	
						GameScript.gameSpeed=0;
						PlayerController.fallStumble=true;
					}
				}
				
				else
				{	
					// Any other lane-change contact with the bus stops the run.
					GameScript.gameSpeed=0;
					if(col.gameObject.name==BUS)
						PlayerController.vehicleHit=true;
					else
						PlayerController.fallBack=true;
					return;				
				}			
				
			}
			else if(PlayerController.lane==ObstacleLane || PlayerController.lane==PlayerController.Lane.Center)
			{					
				// Without a lane change, the bus hits when the player is in its lane or in the
				// center lane.
				GameScript.gameSpeed=0;
				if(col.gameObject.name==BUS )
					PlayerController.vehicleHit=true;
				else
					PlayerController.fallBack=true;
				return;
				
			}
			break;
			
			
		case CAR:
			// A ±5 margin around laneCenterX decides the lane. With laneCenterX 0, obsX 3 gives
			// Center and obsX -13 gives Left. Exactly -5 also stays Center because the tests are
			// strict.
			if(obsX<PlayerController.laneCenterX -5f)
			{
				ObstacleLane = PlayerController.Lane.Left;
			}
			else if(obsX>PlayerController.laneCenterX +5f)
			{
				ObstacleLane = PlayerController.Lane.Right;
			}
			else
			{
				ObstacleLane=PlayerController.Lane.Center;
			}
			
			if(PlayerController.changingLane)						
			{	
				
				// During a lane change, a car outside PlayerController.lane stops the run with
				// vehicleHit. A car in that lane turns the player back against the direction of
				// travel with a stumble, or a fall-stumble if an enemy is chasing.
				if(PlayerController.lane!=ObstacleLane)
				{
					GameScript.gameSpeed=0;
					PlayerController.vehicleHit=true;
				}
				
				
				else if(PlayerController.changeLaneToLeft)
				{
					playerController.MoveRight();
					if(!PlayerController.enemyChasing)
					{	
						PlayerController.stumble=true;
					}
					else
					{	
						GameScript.gameSpeed=0;
						PlayerController.fallStumble=true;
					}
				}
				
				else if(PlayerController.changeLaneToRight)
				{	
					playerController.MoveLeft();
					if(!PlayerController.enemyChasing)
					{
						PlayerController.stumble=true;
					}
					else
					{	
						GameScript.gameSpeed=0;
						PlayerController.fallStumble=true;
					}
				}
				
			}
			else if(PlayerController.lane==ObstacleLane)
			{									
				// Running straight, only a car in the player's own lane ends the run.
				GameScript.gameSpeed=0;
				PlayerController.vehicleHit=true;
				return;
				
			}
			break;
			
		case CARRIAGE:	
		case PARKED_TRUCK:		
		case NEWS_VAN:
		case GATE_03:
		case GATE_02:
		case ROAD_BLOCK:
		case SHOPING_KART:
			// Props use the car's lane rules but end with fallBack instead of vehicleHit; the two
			// gates, hit straight on, use fallFront.
			if(obsX<PlayerController.laneCenterX -5f)
			{
				ObstacleLane = PlayerController.Lane.Left;
			}
			else if(obsX>PlayerController.laneCenterX +5f)
			{
				ObstacleLane = PlayerController.Lane.Right;
			}
			else
			{
				ObstacleLane=PlayerController.Lane.Center;
			}
			
			if(PlayerController.changingLane)
			{	
				
				if(PlayerController.lane!=ObstacleLane)
				{
					GameScript.gameSpeed=0;
					PlayerController.fallBack=true;
				}
				
				else if(PlayerController.changeLaneToLeft)					
				{
					playerController.MoveRight();
					if(!PlayerController.enemyChasing)
					{	
						PlayerController.stumble=true;
					}
					else
					{	
						GameScript.gameSpeed=0;
						PlayerController.fallStumble=true;
					}
				}
				
				else if(PlayerController.changeLaneToRight)					
				{
					playerController.MoveLeft();
					if(!PlayerController.enemyChasing)
					{	
						PlayerController.stumble=true;
					}
					else
					{	
						GameScript.gameSpeed=0;
						PlayerController.fallStumble=true;
					}
				}
				
			}
			else if(PlayerController.lane==ObstacleLane)
			{									
				GameScript.gameSpeed=0;
				if(col.gameObject.name==GATE_02 ||col.gameObject.name==GATE_03)
				{
					PlayerController.fallFront=true;
				}
				else
				{
					PlayerController.fallBack=true;
				}
				return;
				
			}
			break;
			
			
		case ATTACKING_ENEMY:
		case ATTACKING_ENEMY1:
			if(obsX<PlayerController.laneCenterX -5f)
			{
				ObstacleLane = PlayerController.Lane.Left;
			}
			else if(obsX>PlayerController.laneCenterX +5f)
			{
				ObstacleLane = PlayerController.Lane.Right;
			}
			else
			{
				ObstacleLane=PlayerController.Lane.Center;
			}
			
			// Enemies in another lane are ignored.
			if(PlayerController.lane==ObstacleLane)						
			{		
				if(PlayerController.state==PlayerController.CharacterState.Punch || PlayerController.bikeActivated)
				{
					// Flags the enemy so AttackingEnemyAI, on its next Attack-state update, plays
					// its hurt animation and disables its collider; the hit is also counted.
					col.gameObject.GetComponent<AttackingEnemyAI>().enemyDie=true;
					GameScript.currentEnemiesHit++;
				}
				else
				{
					// Otherwise the enemy wins and the run stops with enemyHit.
					GameScript.gameSpeed=0;
					PlayerController.enemyHit=true;
				}
			}
			break;
			
		case MANHOLE:
			// The manhole's position is recorded in PlayerController.pitPosition before the run
			// stops with fallInPit.
			PlayerController.pitPosition=  col.gameObject.transform.position;	
			GameScript.gameSpeed=0;
			PlayerController.fallInPit=true;
			
			break;
		case TUT_RIGHT:
		case TUT_LEFT:
		case TUT_JUMP:
		case TUT_ROLL:
		// Only the expected tutorial step enables the pause menu, but every listed tutorial
		// collider freezes play. Time.timeScale 0 halts time-scaled updates, and gameSpeed 0 halts
		// the run.
		if(col.gameObject.name==currenTutorialState){
				GuiButtonManager.pauseEnabled=true;
			}
			GuiButtonManager.pausedDueToCollisionWithTutorial =true;

			Time.timeScale=0.0f;
			GameScript.gameSpeed=0f;
			break;
		// The punch tutorial collider causes no effect here.
		case TUT_PUNCH:
			break;
			
		default:			
			// Any name not listed above stops the run with fallBack.
			GameScript.gameSpeed=0;
			PlayerController.fallBack=true;
			break;
		}						
		
	}
}
