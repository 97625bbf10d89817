/*
 * Runs a helicopter that sits on a path segment and drops two attacking enemies ahead of the
 * player. It descends to a minimum height. Once the player is within 400 units, it takes two idle
 * enemies from the shared AttackingEnemyList pool, places them in two different lanes and sets
 * them falling, then climbs away and parks at z -4000. When its parent segment is deactivated, it
 * restores its starting local position and re-arms the drop.
 */
using UnityEngine;

public class CopterController : MonoBehaviour {

	//===============================================================================================
	private Transform player;
	
	public GameObject attakingEnemy;
	private bool addEnemies;
	/// <summary>
	/// The drop triggers once the copter is at most this far ahead of the player on z.
	/// </summary>
	private float copterMinimumDistance = 400.0f;
	private float copterMinHeight = 20.0f;
	
	private bool gliderRotate;
	
	private Animation copter;
	//===============================================================================================
	
	//===============================================================================================
	private PathObject nextPointObject;
	private bool stateReset;
	private Vector3 localPositionOnStart;
	//===============================================================================================
	
	//===============================================================================================
	void Start () {
		copter = GetComponent<Animation>();
		copter.Play("move");
		// True while the drop is still pending; cleared after the two enemies are released.
		addEnemies = true;
		nextPointObject = gameObject.transform.parent.GetComponent<PathObject>();
		stateReset = true;
		localPositionOnStart = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
	}
	//===============================================================================================
	
	//===============================================================================================
	void Update () {

		if (GuiButtonManager.pauseEnabled) return;

		// The reset runs once when the segment is recycled, guarded by stateReset, and skips the
		// rest of the frame.
		if (!nextPointObject.activated && !stateReset){
			stateReset = true;
			addEnemies = true;
			gameObject.transform.localPosition = localPositionOnStart;
			return;
		}else if (nextPointObject.activated){
			stateReset =  false;
		}
		
		if (!animation.IsPlaying("move") ){
			copter.Play("move");
		}
		
		// Hide the copter if the glider is activated.
		if (PlayerController.gliderActivated){
			transform.position = new Vector3(0, 0, -4000);
		}
		
		// Example: copter z 900 and player z 520 give 380, which is within 400, so the drop fires
		// this frame.
		if (transform.position.z - PlayerController.playerZ <= copterMinimumDistance && addEnemies == true){
			AttackingEnemyAI firstEnemy = getAttackingEnemy();
			AttackingEnemyAI secondEnemy = getAttackingEnemy();
			
			// Range with ints excludes the upper bound, so cases 0 to 2 pick left and center,
			// right and center, or left and right.
			switch (Random.Range(0, 3))	{
				case 0:
					firstEnemy.transform.position = new Vector3(PlayerController.laneLeftX, transform.position.y, transform.position.z);
					firstEnemy.lane = PlayerController.Lane.Left;
					secondEnemy.transform.position = new Vector3(PlayerController.laneCenterX, transform.position.y, transform.position.z);
					secondEnemy.lane = PlayerController.Lane.Center;
				break;
				
				case 1:
					firstEnemy.transform.position = new Vector3(PlayerController.laneRightX, transform.position.y, transform.position.z);
					firstEnemy.lane = PlayerController.Lane.Right;
					secondEnemy.transform.position = new Vector3(PlayerController.laneCenterX, transform.position.y, transform.position.z);
					secondEnemy.lane = PlayerController.Lane.Center;
				break;
				
				case 2:
					firstEnemy.transform.position = new Vector3(PlayerController.laneLeftX, transform.position.y, transform.position.z);
					firstEnemy.lane = PlayerController.Lane.Left;
					secondEnemy.transform.position = new Vector3(PlayerController.laneRightX, transform.position.y, transform.position.z);
					secondEnemy.lane = PlayerController.Lane.Right;
				break;
			}
			
			firstEnemy.state = AttackingEnemyAI.AttackingEnemyState.Fall;
			secondEnemy.state = AttackingEnemyAI.AttackingEnemyState.Fall;
			addEnemies = false;
		}else if(addEnemies == false){
			// After the drop, the copter rises 1 unit per frame until the player is 20 past it,
			// then it is parked off the track.
			transform.Translate(Vector3.up, Space.World);
			
			if (transform.position.z < PlayerController.playerZ - 20){
				transform.position = new Vector3(0, 0, -4000);
			}
		} else if(transform.position.y >= copterMinHeight){
			transform.Translate((-Vector3.up * 1) * 10, Space.World);
		}
	}
	//===============================================================================================
	
	//===============================================================================================
	private AttackingEnemyAI getAttackingEnemy(){
		// Takes the first pooled enemy that is not yet active, marks it active and reactivates its
		// object; returns null when every entry is already active.
		for (int i = 0; i < AttackingEnemyList.attackingEnemyList.enemyList.Length; i++){
			if (!AttackingEnemyList.attackingEnemyList.enemyList[i].activateEnemy){
				AttackingEnemyList.attackingEnemyList.enemyList[i].activateEnemy = true;
				AttackingEnemyList.attackingEnemyList.enemyList[i].gameObject.SetActiveRecursively(true);
				return AttackingEnemyList.attackingEnemyList.enemyList[i];	
			}
		}
		return null;
	}
	//===============================================================================================
}
