/*
 * Tests the two swipe handlers. SwipeScript must turn long swipes into lane moves and jumps and
 * ignore short ones. UserInput must accept a swipe only when it is long enough for the slider's
 * sensitivity and the game is running.
 */
using UnityEngine;
using Xunit;

public class SwipeTests : GameTest
{
	[Fact]
	public void SwipeScriptTurnsSwipesIntoPlayerMoves()
	{
		Add<SwipeScript>("Input");
		Player();
		// A 150 swipe right changes the lane at once; 20 runs carry playerX to laneRightX.
		Swipe(150, 0);
		Assert.Equal(PlayerController.Lane.Right, PlayerController.lane);
		Run(20);
		Assert.Equal(PlayerController.laneRightX, PlayerController.playerX);
		Swipe(0, 150);
		Assert.Equal(1, GameScript.ObjectiveJumpCounter);
		Assert.Equal(PlayerController.CharacterState.Jump, PlayerController.state);
		// 30-unit swipes left and down change neither the lane nor the slide counter.
		Swipe(-30, 0);
		Swipe(0, -30);
		Assert.Equal(PlayerController.Lane.Right, PlayerController.lane);
		Assert.Equal(0, GameScript.ObjectiveSlideCounter);
	}

	/// <summary>
	/// Clears touchRight, swipes dx from start x (240 by default) and reports whether the swipe
	/// registered as a right move.
	/// </summary>
	static bool SwipedRight(float dx, float x = 240)
	{
		PlayerController.touchRight = false;
		Swipe(dx, 0, x);
		return PlayerController.touchRight;
	}

	[Fact]
	public void UserInputCountsMovesOverTheSensitivityScaledLength()
	{
		Add<UserInput>("Input");
		UISlider slider = Add<UISlider>("SensitivitySlider");
		slider.gameObject.AddComponent<SliderManager>();
		Run();
		GameScript.isTutorialOn = false;
		GameScript.gameSpeed = 1;
		// A 30 swipe passes at the default sensitivity but fails once the slider is 0, while 150
		// still passes; a 40 swipe from x 420 fails.
		Assert.True(SwipedRight(30));
		slider.sliderValue = 0;
		Assert.False(SwipedRight(30));
		Assert.Equal(0f, UserInput.Sensitivity);
		Assert.True(SwipedRight(150));
		Assert.False(SwipedRight(40, 420));
		// A dead player, zero gameSpeed or page 6 each block even a 150 swipe.
		PlayerController.playerDied = true;
		Assert.False(SwipedRight(150));
		PlayerController.playerDied = false;
		GameScript.gameSpeed = 0;
		Assert.False(SwipedRight(150));
		GameScript.gameSpeed = 1;
		UIManagerScript.currentPage = 6;
		Assert.False(SwipedRight(150));
	}
}
