/*
 * Crashes the runner into named obstacles and checks which fall each gives, what the bike and
 * boost change, and how the crash flash leads to the result screen. Fall rebuilds the scene for
 * every obstacle, since a dead runner takes no further hits.
 */
using UnityEngine;
using Xunit;

public class ObstacleTests : GameTest
{
	static PlayerController.CharacterState Fall(string obstacle, float x)
	{
		Engine.Clear();
		Player();
		Hit(obstacle, x);
		Assert.True(PlayerController.playerDied);
		Assert.Equal(0f, GameScript.gameSpeed);
		return PlayerController.state;
	}

	static TweenAlpha CrashEffect()
	{
		TweenAlpha flash = Add<TweenAlpha>("CrashEffect");
		// At 30 frames a second the 0.5 s flash lasts 15 frames, then calls AnimationFinished on
		// its own object.
		flash.duration = 0.5f;
		flash.eventReceiver = flash.gameObject;
		flash.callWhenFinished = "AnimationFinished";
		flash.gameObject.AddComponent<CrashEffectScript>();
		return flash;
	}

	[Fact]
	public void AFatalHitFlashesAndBringsTheResultScreenWithTheCoinsBanked()
	{
		UIManagerScript ui = Screens();
		Add<GameScript>("Game");
		TweenAlpha flash = CrashEffect();
		Player();
		PlayerPrefs.SetInt("Coins", 10);
		GameScript.currentCoinsCollected = 7;
		// The run's 7 coins are added to the 10 saved, giving 17, and the result screen is page 8.
		Hit("bus", PlayerController.laneCenterX);
		Assert.Equal(PlayerController.CharacterState.FallBack, PlayerController.state);
		Assert.True(PlayerController.playerDied);
		Assert.True(flash.enabled);
		Assert.False(CrashEffectScript.crashEffectOver);
		Run(2);
		Assert.True(OnScreen(ui.resultScreenPrefab));
		Assert.Equal(8, UIManagerScript.currentPage);
		Assert.Equal(17, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void EachObstacleHasItsFall()
	{
		Assert.Equal(PlayerController.CharacterState.FallInPit, Fall("ManHole", PlayerController.laneRightX));
		// A manhole places the runner at the pit's x, here the right lane.
		Assert.Equal(PlayerController.laneRightX, PlayerController.playerX);
		Assert.Equal(PlayerController.CharacterState.FallFront, Fall("gate_03_2", PlayerController.laneCenterX));
		Assert.Equal(PlayerController.CharacterState.FallBack, Fall("Lamppost", PlayerController.laneLeftX));
		Assert.Equal(PlayerController.CharacterState.FallBack, Fall("car", PlayerController.laneCenterX));
		Assert.Equal(PlayerController.CharacterState.FallBack, Fall("OverHang", PlayerController.laneCenterX));
	}

	[Fact]
	public void RollingUnderIsSafeAndACarInTheNewLanePushesBackThenCaptures()
	{
		Animation animation = Player().GetComponent<Animation>();
		PlayerController.touchSlide = true;
		Run();
		// While rolling an overhang is passed; the roll clip lasts 30 frames, after which the
		// runner is back to running.
		Hit("OverHang", PlayerController.laneCenterX);
		Assert.False(PlayerController.playerDied);
		Run(30);
		PlayerController.touchLeft = true;
		Run();
		// A car in the lane being entered sends the runner back to Center and starts the chase
		// with a stumble, not a death; the same hit while chased gives FallStumble.
		Hit("car", PlayerController.laneLeftX);
		Assert.Equal(PlayerController.Lane.Center, PlayerController.lane);
		Assert.True(PlayerController.enemyChasing);
		Assert.False(PlayerController.playerDied);
		Assert.True(animation.IsPlaying("stumble"));
		Run(31);
		Assert.True(animation.IsPlaying("run"));
		PlayerController.touchRight = true;
		Run();
		Hit("car", PlayerController.laneRightX);
		Assert.Equal(PlayerController.CharacterState.FallStumble, PlayerController.state);
		Assert.True(ChasingEnemyAI.enemyCapture);
		Assert.Equal(PlayerController.Lane.Center, PlayerController.lane);
	}

	[Fact]
	public void OnTheBikeAHitOnlyEndsTheBikeAndBoostPassesThrough()
	{
		PlayerController player = Player();
		PlayerController.bikeActivated = true;
		// On the bike a fatal hit only removes the bike; with boost the bus is passed and speed
		// stays 1.
		Hit("bus", PlayerController.laneCenterX);
		Assert.False(PlayerController.bikeActivated);
		Assert.False(player.bike.active);
		Assert.True(GameScript.callReplacePathsForPowers);
		PlayerController.boostActivated = true;
		Hit("bus", PlayerController.laneCenterX);
		Assert.False(PlayerController.playerDied);
		Assert.Equal(1f, GameScript.gameSpeed);
	}

	[Fact]
	public void TheCrashFlashEndsRevivingWhenItsTweenIsDone()
	{
		TweenAlpha flash = CrashEffect();
		Run();
		Assert.False(flash.enabled);
		PlayerController.reviving = true;
		CrashEffectScript.playCrash();
		// Fourteen frames are not enough and sixteen are; reviving then ends unless the state is
		// EndCutscene.
		Run(14);
		Assert.False(CrashEffectScript.crashEffectOver);
		Run(2);
		Assert.True(CrashEffectScript.crashEffectOver);
		Assert.False(PlayerController.reviving);
		PlayerController.reviving = true;
		PlayerController.state = PlayerController.CharacterState.EndCutscene;
		CrashEffectScript.playCrash();
		Run(16);
		Assert.True(CrashEffectScript.crashEffectOver);
		Assert.True(PlayerController.reviving);
	}
}
