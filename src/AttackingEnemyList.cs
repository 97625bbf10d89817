/*
 * Holds an enemy array and exposes the last-started instance statically.
 */
using UnityEngine;

public class AttackingEnemyList : MonoBehaviour 
{
	public AttackingEnemyAI[] enemyList;
	
	public static AttackingEnemyList attackingEnemyList;
	
	void Start()
	{
		attackingEnemyList=this;
	}
}
