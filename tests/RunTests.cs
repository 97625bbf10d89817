/*
 * Tests the run phase of the game: the countdown after Play while the camera swings behind the
 * player, lane changes and jumps with the camera following, tutorial stops that wait for the
 * matching swipe, and music volume that settles at a limit. Each test builds only the objects it
 * needs through the GameTest helpers and advances the game with Run. It then checks the static
 * state on GameScript, PlayerController and CameraScript. The tests set several of those statics
 * by hand before running.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	// the camera as the scene holds it, at (x, y, z) turned by yaw
	static CameraScript Camera(float y, float z, float yaw)
	{
		GameObject go = new GameObject("Main Camera");
		go.transform.position = new Vector3(0, y, z);
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		go.AddComponent<AudioListener>();
		go.AddComponent<AudioSource>();
		CameraScript camera = go.AddComponent<CameraScript>();
		camera.readySetGoTextObject = Add<UILabel>("ReadyLabel").gameObject;
		camera.endCutRotation = new GameObject("EndCutRotation");
		return camera;
	}

	[Fact]
	public void PlayCountsDownWhileTheCameraCirclesThenStartsTheRun()
	{
		UIManagerScript ui = Screens();
		CameraScript camera = Camera(5, 30, 180);
		// Coins and the jump counter start nonzero so that the final asserts show that starting a
		// run resets both to 0.
		GameScript.isTutorialOn = false;
		GameScript.currentCoinsCollected = 5;
		GameScript.ObjectiveJumpCounter = 2;
		Run();
		ui.gameObject.SendMessage("playButtonClicked");
		Assert.False(OnScreen(ui.mainMaenuPrefab));
		// Seeded with the empty text so only changes are recorded; the expected sequence is empty,
		// 3, 2, 1, then empty again once the label clears.
		List<string> shown = new List<string> { "" };
		// The 600-run cap makes a countdown that never sets cameraSet fail on the asserts instead
		// of looping forever.
		for (int i = 0; i < 600 && !CameraScript.cameraSet; i++)
		{
			Run();
			if (CameraScript.readySetGoTextLabel.text != shown[shown.Count - 1])
				shown.Add(CameraScript.readySetGoTextLabel.text);
		}
		Assert.Equal(new[] { "", "3", "2", "1", "" }, shown);
		Assert.True(CameraScript.cameraSet);
		// The camera that began at (0, 5, 30) facing back must end centred, about 23 high and
		// behind the origin, which is where the next tests place it.
		Assert.Equal(0f, camera.transform.position.x, 3);
		Assert.Equal(23f, camera.transform.position.y, 1);
		Assert.True(camera.transform.position.z < 0);
		Assert.Equal(0, GameScript.currentCoinsCollected);
		Assert.Equal(0, GameScript.ObjectiveJumpCounter);
		Assert.Equal(1f, GameScript.gameSpeed);
	}

	[Fact]
	public void ThePlayerRunsChangesLanesJumpsAndTheCameraFollows()
	{
		Player();
		// The camera is placed where the countdown test ends, and cameraSet is forced on so the
		// countdown is skipped.
		CameraScript camera = Camera(23, -30, 0);
		Run();
		CameraScript.cameraSet = true;
		GameScript.gameSpeed = 2;
		float z = PlayerController.playerZ;
		// At gameSpeed 2, three runs move playerZ by 6, that is 2 units per run at this speed.
		Run(3);
		Assert.Equal(z + 6, PlayerController.playerZ);
		PlayerController.touchLeft = true;
		Run(15);
		Assert.Equal(PlayerController.Lane.Left, PlayerController.lane);
		Assert.Equal(PlayerController.laneLeftX, PlayerController.playerX);
		Assert.True(camera.transform.position.x < 0);
		// A second left move from the left lane leaves playerX at laneLeftX, so the lanes stop at
		// the edge.
		PlayerController.touchLeft = true;
		Run(15);
		Assert.Equal(PlayerController.laneLeftX, PlayerController.playerX);
		PlayerController.touchRight = true;
		Run(15);
		Assert.Equal(PlayerController.laneCenterX, PlayerController.playerX);
		// Two right moves from the centre end in the right lane, and the Player object's transform
		// must match laneRightX too.
		PlayerController.touchRight = true;
		Run(15);
		PlayerController.touchRight = true;
		Run(15);
		Assert.Equal(PlayerController.Lane.Right, PlayerController.lane);
		Assert.Equal(PlayerController.laneRightX, GameObject.Find("Player").transform.position.x);
		PlayerController.touchJump = true;
		Run();
		Assert.Equal(PlayerController.CharacterState.Jump, PlayerController.state);
		// One run enters Jump, and 31 more bring the state back to Run.
		Run(31);
		Assert.Equal(PlayerController.CharacterState.Run, PlayerController.state);
	}

	[Fact]
	public void TheTutorialStopsAtEachColliderUntilTheExpectedSwipe()
	{
		Add<UserInput>("Input");
		Player();
		TutorialScript hint = Add<TutorialScript>("TutorialHint");
		hint.rotationalObject = Add<TweenRotation>("TutorialHand").gameObject;
		// With lastForSec 2, the hint is still at the origin after 55 runs but back off screen
		// after 65.
		hint.lastForSec = 2;
		Run();
		// Before a new game the hint waits off screen at twice the screen height;
		// SetNewGameVariables brings it to the origin and starts the hand's TweenRotation.
		Assert.Equal(Screen.height * 2, hint.transform.position.y);
		GameScript.SetNewGameVariables();
		Assert.Equal(Vector3.zero, hint.transform.position);
		Assert.True(hint.rotationalObject.GetComponent<TweenRotation>().enabled);
		Run(55);
		Assert.Equal(Vector3.zero, hint.transform.position);
		Run(10);
		Assert.Equal(Screen.height * 2, hint.transform.position.y);

		string[] colliders = { AnimTriggers.TUT_RIGHT, AnimTriggers.TUT_LEFT, AnimTriggers.TUT_JUMP, AnimTriggers.TUT_ROLL };
		Vector2[] swipes = { new Vector2(150, 0), new Vector2(-150, 0), new Vector2(0, 150), new Vector2(0, -150) };
		for (int i = 0; i < 4; i++)
		{
			// Each tutorial collider pauses the game. The wrong swipe, taken from the next entry
			// (for example right (150, 0) at TUT_ROLL), must leave it paused, and only the
			// matching swipe restores speed, time scale and pause state.
			Hit(colliders[i], PlayerController.playerX);
			Assert.True(GuiButtonManager.pauseEnabled);
			Assert.Equal(0f, Time.timeScale);
			Swipe(swipes[(i + 1) % 4].x, swipes[(i + 1) % 4].y);
			Assert.Equal(0f, GameScript.gameSpeed);
			Assert.False(AnimTriggers.tutorialComplete);
			Swipe(swipes[i].x, swipes[i].y);
			Assert.Equal(1f, GameScript.gameSpeed);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(GuiButtonManager.pauseEnabled);
			// 31 runs let the move, jump or roll finish before the next collider.
			Run(31);
		}
		Assert.True(AnimTriggers.tutorialComplete);
		// The right move and then the left move bring the player back to the centre lane.
		Assert.Equal(PlayerController.laneCenterX, PlayerController.playerX);
	}

	[Fact]
	public void TheMusicVolumeMovesToItsLimit()
	{
		CameraScript camera = Camera(23, -30, 0);
		Run();
		CameraScript.audioSource.volume = 0.2f;
		// Raising from 0.2 and lowering from 1 both settle at 0.7 after 150 runs, within 0.001.
		camera.incVolHandler();
		Run(150);
		Assert.Equal(0.7f, CameraScript.audioSource.volume, 0.001f);
		CameraScript.audioSource.volume = 1f;
		camera.decVolHandler();
		Run(150);
		Assert.Equal(0.7f, CameraScript.audioSource.volume, 0.001f);
	}
}
