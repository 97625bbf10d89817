/*
 * Runs the enemies against a runner that gains one unit of z a frame from z 0: attacking enemies
 * placed on a path, enemies a copter drops from the AttackingEnemyList, and the chaser that trails
 * the runner. The tests read enemy states and which clip each Animation is playing, a clip lasting
 * one second, 30 frames.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	static AttackingEnemyAI Enemy(GameObject path, float x, float z)
	{
		GameObject go = new GameObject("AttackingEnemy");
		// Parenting to the path makes the enemy reset with the run; copter enemies are built
		// loose.
		go.transform.parent = path == null ? null : path.transform;
		go.transform.position = new Vector3(x, 0, z);
		go.AddComponent<Animation>();
		go.AddComponent<CapsuleCollider>();
		return go.AddComponent<AttackingEnemyAI>();
	}

	static bool Playing(Component c, string clip) { return c.GetComponent<Animation>().IsPlaying(clip); }

	[Fact]
	public void AttackingEnemiesAttackInTheLaneDieToTheBikeDanceAndReset()
	{
		GameObject path = Add<PathObject>("Path").gameObject;
		AttackingEnemyAI center = Enemy(path, PlayerController.laneCenterX, 100);
		AttackingEnemyAI ahead = Enemy(path, PlayerController.laneRightX, 130);
		AttackingEnemyAI right = Enemy(path, PlayerController.laneRightX, 100);
		Player();
		// The center enemy at z 100 is idle with the runner at z 10 and attacking by z 20; the
		// right-lane one ignores a runner in another lane.
		Run(10);
		Assert.Equal(AttackingEnemyAI.AttackingEnemyState.Idle, center.state);
		Run(10);
		Assert.Equal(AttackingEnemyAI.AttackingEnemyState.Attack, center.state);
		Assert.True(Playing(center, "hit"));
		Assert.Equal(AttackingEnemyAI.AttackingEnemyState.Idle, right.state);
		Run(31);
		Assert.Equal(AttackingEnemyAI.AttackingEnemyState.Dance, center.state);

		// The right-lane enemy attacks within two frames, while the runner's x has moved only 2
		// units toward 13.
		PlayerController.touchRight = true;
		Run(2);
		Assert.True(Playing(right, "hit"));
		PlayerController.bikeActivated = true;
		// A collision on the bike knocks the enemy out: it plays hurt, loses its collider, counts
		// as hit and is thrown forward past z 100.
		GameObject.Find("Player").SendMessage("OnCollisionEnter", new Collision(right.gameObject));
		Run();
		Assert.True(Playing(right, "hurt"));
		Assert.True(Playing(ahead, "hit"));
		Assert.False(right.GetComponent<CapsuleCollider>().enabled);
		Assert.Equal(1, GameScript.currentEnemiesHit);
		Run(5);
		Assert.True(right.transform.position.z > 100);

		// Stopping the run puts the path enemy back at its placement and idle; a dead runner makes
		// the center enemy dance.
		PlayerController.playerRun = false;
		Run();
		Assert.Equal(new Vector3(PlayerController.laneRightX, 0, 100), right.transform.position);
		Assert.Equal(AttackingEnemyAI.AttackingEnemyState.Idle, right.state);
		PlayerController.playerDied = true;
		PlayerController.playerRun = true;
		Run(2);
		Assert.Equal(AttackingEnemyAI.AttackingEnemyState.Dance, center.state);
	}

	[Fact]
	public void ACopterNearThePlayerDropsTwoEnemiesIntoTwoLanes()
	{
		GameObject path = Add<PathObject>("Path").gameObject;
		GameObject copter = new GameObject("Copter");
		copter.transform.parent = path.transform;
		copter.transform.position = new Vector3(0, 30, 300);
		copter.AddComponent<Animation>();
		copter.AddComponent<CopterController>();
		AttackingEnemyList list = Add<AttackingEnemyList>("AttackingEnemyList");
		// The drop puts the first two listed enemies into different lanes at the copter's z of 300
		// and leaves the third inactive.
		list.enemyList = new[] { Enemy(null, 0, 0), Enemy(null, 0, 0), Enemy(null, 0, 0) };
		foreach (AttackingEnemyAI enemy in list.enemyList)
			enemy.isCopterEnemy = true;
		Player();
		Run(5);
		AttackingEnemyAI first = list.enemyList[0], second = list.enemyList[1];
		Assert.Equal(AttackingEnemyAI.AttackingEnemyState.Fall, first.state);
		Assert.False(list.enemyList[2].gameObject.active);
		Assert.NotEqual(first.transform.position.x, second.transform.position.x);
		Assert.Equal(300f, first.transform.position.z);
		// The dropped enemies land within 20 more frames and stand idle on y 0 playing alert by
		// 40, while the copter climbs above 30.
		Run(20);
		Assert.Equal(AttackingEnemyAI.AttackingEnemyState.Land, second.state);
		Run(20);
		foreach (AttackingEnemyAI enemy in new[] { first, second })
		{
			Assert.Equal(AttackingEnemyAI.AttackingEnemyState.Idle, enemy.state);
			Assert.Equal(0f, enemy.transform.position.y);
			Assert.True(Playing(enemy, "alert"));
		}
		Assert.True(copter.transform.position.y > 30);
	}

	[Fact]
	public void TheChasingEnemyHoldsBehindFollowsTheLaneAndCaptures()
	{
		GameObject chaser = new GameObject("ChasingEnemy");
		chaser.transform.position = new Vector3(0, 0, -300);
		chaser.AddComponent<Animation>();
		chaser.AddComponent<ChasingEnemyAI>();
		Player();
		CameraScript.cameraSet = true;
		// At speed zero the runner stays at z 0 and the chaser from z −300 stays more than 20
		// behind; once running it follows 20 to 21 behind.
		GameScript.gameSpeed = 0;
		Run(30);
		Assert.True(PlayerController.playerZ - chaser.transform.position.z > 20);
		Run(40);
		GameScript.gameSpeed = 1;
		Run();
		Assert.Equal(ChasingEnemyAI.ChasingEnemyState.Follow, ChasingEnemyAI.state);
		Assert.InRange(PlayerController.playerZ - chaser.transform.position.z, 20, 21);
		PlayerController.touchRight = true;
		Run(30);
		Assert.Equal(PlayerController.laneRightX, chaser.transform.position.x);
		Assert.InRange(PlayerController.playerZ - chaser.transform.position.z, 20, 21);
		// fallStumble kills the runner and sets ChasingEnemyAI.enemyCapture; within two frames the
		// chaser is in Capture on the runner's spot.
		PlayerController.fallStumble = true;
		Run(2);
		Assert.True(Playing(chaser.transform, "cut_scene_random"));
		Assert.Equal(ChasingEnemyAI.ChasingEnemyState.Capture, ChasingEnemyAI.state);
		Assert.Equal(new Vector3(PlayerController.playerX, PlayerController.playerY, PlayerController.playerZ), chaser.transform.position);
	}
}
