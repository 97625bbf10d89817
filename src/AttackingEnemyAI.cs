/*
 * Drives one attacking enemy through a state machine that Update advances once per frame through
 * UpdateEnemy. Helicopter enemies start hidden and inactive at z -4000 until activateEnemy is set.
 * They then fall, land, and are sent back to z -4000 once 100 units behind the player. Ground
 * enemies sit under a PathObject and return to their start pose when it deactivates. AnimTriggers
 * sets enemyDie from outside to kill an attacking enemy.
 */
using UnityEngine;

public class AttackingEnemyAI : MonoBehaviour 
{
	public enum AttackingEnemyState
	{
		Fall,
		Land,
		Idle,
		Attack,
		Die,
		Dance,
		Background
	}
	
	public AttackingEnemyState state;
	Animation enemy;
	public PlayerController.Lane lane;
	PathObject nextPointObject;
	
	/// <summary>
	/// Set after each reset so a deactivated path resets the enemy only once; it is cleared on
	/// every active frame.
	/// </summary>
	public bool stateReset = false;
	
	Vector3 localPositionOnStart;
	
	float landHeight = 10.0f;
	float enemyAttackDistance=84.5f;
	
	
	public bool activateEnemy=false;
	public bool isCopterEnemy;
	public bool enemyDie=false;
	
	Collider collider;
	
	void Start()
	{
		stateReset=true;
		enemy = GetComponent<Animation>();
		collider=GetComponent<CapsuleCollider>();
		
		if(isCopterEnemy)
		{
			activateEnemy=false;
			stateReset=true;
			gameObject.transform.position=new Vector3(0,0,-4000);
			state=AttackingEnemyState.Fall;
			gameObject.SetActiveRecursively(false);
		}
		else
		{
			nextPointObject=gameObject.transform.parent.GetComponent<PathObject>();
			// Local to the parent PathObject, so restoring it puts the enemy back in place
			// wherever the path now is.
			localPositionOnStart=new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z);
			state=AttackingEnemyState.Idle;
			gameObject.transform.position=new Vector3(gameObject.transform.position.x,0,gameObject.transform.position.z);
		}
	}
	
	void Update()
	{
		if(GuiButtonManager.pauseEnabled)
			return;
		
		if(isCopterEnemy)
		{
			if(!activateEnemy)
			{
				gameObject.SetActiveRecursively(false);
				return;
			}
		}
		else if(!nextPointObject.activated && !stateReset)
		{
			stateReset=true;
			gameObject.transform.localPosition=localPositionOnStart;
			state=AttackingEnemyState.Idle;
			return;
		}
		
		stateReset=false;
		
		if(!isCopterEnemy)
		{
			// Exact float equality: an enemy at none of the three lane x values keeps its previous
			// lane.
			if(transform.position.x==PlayerController.laneCenterX)
				lane=PlayerController.Lane.Center;
			
			else if(transform.position.x==PlayerController.laneLeftX)
				lane=PlayerController.Lane.Left;
			
			else if(transform.position.x==PlayerController.laneRightX)
				lane=PlayerController.Lane.Right;
		}
		
		if( transform.position.z < PlayerController.playerZ-100 && isCopterEnemy)
		{
			activateEnemy=false;
			stateReset=true;
			gameObject.transform.position=new Vector3(0,0,-4000);
			state=AttackingEnemyState.Fall;
		}		
		
		UpdateEnemy();
	}
	
	public void UpdateEnemy()
	{
		switch(state)
		{
		case AttackingEnemyState.Fall:
			// Drops 1 unit per frame, unscaled by frame time; below landHeight 10 it switches to
			// Land and keeps dropping to y 0 before going Idle.
			transform.Translate((-Vector3.up) * 1f,Space.World);
			if(transform.position.y<=landHeight)
				EnemyLand();
			break;
			
		case AttackingEnemyState.Land:
			transform.Translate((-Vector3.up) * 1f,Space.World);
			if(transform.position.y<=0)
				EnemyIdle();
			break;
			
		case AttackingEnemyState.Idle:
			// Attacks in the player's lane unless the player is gliding, once the z gap is at most
			// 84.5. A negative gap also passes, e.g. -20.
			if(PlayerController.lane==lane && transform.position.z-PlayerController.playerZ<=enemyAttackDistance && !PlayerController.gliderActivated)
			{
				EnemyAttack();
			}
			else if(PlayerController.playerDied)
			{
				EnemyDance();
			}
			transform.position=new Vector3(transform.position.x,0,transform.position.z);
			break;
			
		case AttackingEnemyState.Attack:
			if(enemyDie)
			{
				EnemyDie();
			}
			else if(!enemy.animation.IsPlaying("hit"))
			{	
				EnemyDance();
			}
			break;
			
		case AttackingEnemyState.Die:
			if(enemy.animation.IsPlaying("hurt"))
				transform.Translate(transform.forward * 4.5f,Space.Self);
			break;
		}
	}
	
	void EnemyFall()
	{
		enemy.Play("jump_pose");
		state=AttackingEnemyState.Fall;
	}
	
	void EnemyLand()
	{
		enemy.Play("jump_pose");	
		state=AttackingEnemyState.Land;
	}
	
	void EnemyIdle()
	{
		enemy.Play("alert");
		state=AttackingEnemyState.Idle;
	}
	
	void EnemyAttack()
	{
		enemy.Play("hit");
		state=AttackingEnemyState.Attack;
	}
	
	void EnemyDance()
	{
		enemy.Play("dance");
		state=AttackingEnemyState.Dance;
	}
	
	void EnemyDie()
	{	
		// Disabling the collider stops further contact with the player, and clearing enemyDie
		// keeps the kill from being handled twice.
		collider.enabled=false;
		enemyDie=false;
		enemy.Play("hurt");
		state=AttackingEnemyState.Die;
	}
}
