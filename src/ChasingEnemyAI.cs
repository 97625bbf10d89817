/*
 * Drives the enemy that chases the player along the z axis as a small state machine. Each frame,
 * Update first measures how far the enemy trails the player, which can switch the shared state to
 * Follow or set the lane-change flags. It then moves the enemy according to that state. The state,
 * speeds and flags are static, so other scripts can read or set them. The static chasingEnemyAI
 * reference is cleared when the enemy removes itself after dropping more than 30 units behind the
 * player.
 */
using UnityEngine;

public class ChasingEnemyAI : MonoBehaviour {

	//===============================================================================================

	private Animation chasingEnemy;
	/// <summary>
	/// The numeric values are explicit; state is declared static, so every instance shares one
	/// current state.
	/// </summary>
	public enum ChasingEnemyState{
		Idle = 0,
		Appear = 1,
		Disappear = 2,
		Follow = 3,
		Capture = 4
	}
	/// <summary>
	/// Distance behind the player at which the enemy locks on; UpdateDistance also uses it as the
	/// base for its 270 and 220 look-back and lane-change thresholds.
	/// </summary>
	private float maxPlayerEnemyDistanceZ = 20;
	public GameObject shadow;
	public static ChasingEnemyState state;
	private float currPlayerEnemyDistance;
	public static bool appear;
	public static bool disappear;
	public static float enemyAppearSpeed;
	public static float enemyDisappearSpeed;
	public static bool enemyCapture;
	public static bool changeLane;
	public static ChasingEnemyAI chasingEnemyAI;
	//===============================================================================================
	
	//===============================================================================================
	void Start () {
		chasingEnemyAI = this;
		chasingEnemy = transform.GetComponent<Animation>();
		state = ChasingEnemyState.Appear;
		currPlayerEnemyDistance = PlayerController.playerZ - transform.position.z;
		// Only a starting value: the Appear case replaces it with gameSpeed times 1.1 whenever
		// gameSpeed is nonzero.
		enemyAppearSpeed = Time.deltaTime * GameScript.maxGameSpeed*1.1f;
		enemyDisappearSpeed = GameScript.gameSpeed * 0.9f;
	
		
		// On a restart the enemy is placed in the right lane before appearing; the state is
		// already Appear either way.
		if (PlayerController.wasRestarted){
			state = ChasingEnemyState.Appear;
			transform.position = new Vector3(PlayerController.laneRightX, transform.position.y, transform.position.z);
		}
	}
	//===============================================================================================
	
	//===============================================================================================
	void Update () {
		// Distance is checked first so any state change made there takes effect in this same
		// frame's movement.
		UpdateDistance();
		UpdateEnemy();
		
	}
	//===============================================================================================
	
	//===============================================================================================
	void UpdateDistance(){
		// If then game over cut scene is active then there position should not be updated.
		if (PlayerController.endCutscene){
			return;
		}
		// Positive while the enemy is behind the player; for example, player z 300 and enemy z 250
		// give 50.
		currPlayerEnemyDistance = PlayerController.playerZ - transform.position.z;

		// These thresholds apply only while the player is not running: a distance of 210 sets both
		// look-back and lane change, while 250 sets only look-back. Because this branch catches
		// every close distance while the player is stopped, Follow is only entered while the
		// player runs.
		if (!PlayerController.playerRun && currPlayerEnemyDistance <= maxPlayerEnemyDistanceZ +250){
			PlayerController.playerLookBack = true;
			if (currPlayerEnemyDistance <= maxPlayerEnemyDistanceZ + 200){
				changeLane = true;
				PlayerController.laneChangingSpeed = 0.3f;
			}
		}else if(currPlayerEnemyDistance <= maxPlayerEnemyDistanceZ && state != ChasingEnemyState.Disappear){
			state = ChasingEnemyState.Follow;
		}
	}
	//===============================================================================================
	
	//===============================================================================================
	void UpdateEnemy(){
		// If the game end cutscene is active then the enemy should capture the player.
		if (enemyCapture){
			// Runs before the switch so the Capture case below already applies this frame;
			// EnemyEndCustcene clears the flag, so it triggers once per request.
			EnemyEndCustcene();
		}

		switch(state){
		
		case ChasingEnemyState.Idle:

			if (PlayerController.playerRun ){
				state = ChasingEnemyState.Appear;
				return;
			}else{
				// While the player is stopped, the idle enemy is held in the right lane at ground
				// height and lane following is switched off.
				transform.position = new Vector3(PlayerController.laneRightX, 0, transform.position.z);
				changeLane = false;
			}
		break;
		
		
		case ChasingEnemyState.Appear:
			chasingEnemy["run"].speed = 1.2f;
			
			// Moving at 1.1 times game speed lets the enemy close the gap on a running player;
			// when gameSpeed is 0, the previous value is kept.
			if (GameScript.gameSpeed != 0 ){
				enemyAppearSpeed = GameScript.gameSpeed * 1.1f;
			}
			
			// With the player stopped, a fixed step of 5 per frame is used instead.
			if (!PlayerController.playerRun ){
				enemyAppearSpeed = 5;
			}
			
			transform.Translate(transform.forward * enemyAppearSpeed, Space.Self);
		break;
		
		
		case ChasingEnemyState.Capture:
			// Place the enemy at the position where the player is.
			transform.position = new Vector3(PlayerController.playerX, PlayerController.playerY,
											PlayerController.playerZ);
		break;
		
		
		case ChasingEnemyState.Follow:
			// While lane changing, the enemy advances at game speed instead of being pinned;
			// otherwise its z is locked 20 behind the player, so player z 500 keeps it at 480.
			if (changeLane == true){
				transform.Translate(transform.forward * GameScript.gameSpeed, Space.Self);
			}else{
				transform.position = new Vector3(transform.position.x, transform.position.y, PlayerController.playerZ - maxPlayerEnemyDistanceZ);
			}
		break;
		
		
		case ChasingEnemyState.Disappear:
			// A dead player makes the enemy back off by 3 per frame; otherwise moving at 0.9 times
			// game speed lets the player pull away.
			if (PlayerController.playerDied ){
				transform.Translate(-transform.forward*3, Space.Self);
			}else{
				enemyDisappearSpeed = GameScript.gameSpeed * 0.9f;
				transform.Translate(transform.forward * enemyDisappearSpeed, Space.Self);
			}
			
			// Once the enemy is more than 30 behind, the chase flag and static reference are
			// cleared before it is destroyed. The return skips the lane-following code for the
			// destroyed object.
			if ( transform.position.z < PlayerController.playerZ - 30){
				PlayerController.enemyChasing = false;
				chasingEnemyAI = null;
				DestroyImmediate(gameObject);
				return;
			}
		break;
		}
		
		
		// At maximum distance from the player,the enemy has to follow the player on laneChange.
		if (!PlayerController.changeLaneToRight &&
			!PlayerController.changeLaneToLeft &&
			!PlayerController.endCutscene ){

			// Steps x toward the player's x by laneChangingSpeed each frame, but only after the
			// player's own lane change has finished.
			if (changeLane == true || CameraScript.cameraSet == true){
				if (PlayerController.playerX > transform.position.x ){
					transform.Translate(Vector3.right * PlayerController.laneChangingSpeed, Space.Self);
				}
				
				if (PlayerController.playerX < transform.position.x ){
					transform.Translate(-Vector3.right * PlayerController.laneChangingSpeed, Space.Self);
				}
			}
		}
	}
	//===============================================================================================
	
	//===============================================================================================
	void EnemyEndCustcene(){
		// Snaps the enemy onto the player and switches to Capture, whose case keeps it there on
		// every following frame.
		chasingEnemy.Play("cut_scene_random");
		transform.position = new Vector3(PlayerController.playerX, PlayerController.playerY, PlayerController.playerZ);
		
		state = ChasingEnemyState.Capture;
		enemyCapture = false;
	}
	//===============================================================================================
}
