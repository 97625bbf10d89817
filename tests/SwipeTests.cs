using UnityEngine;
using Xunit;

public class SwipeTests : GameTest
{
	[Fact]
	public void SwipeScriptTurnsSwipesIntoPlayerMoves()
	{
		Add<SwipeScript>("Input");
		Player();
		Swipe(150, 0);
		Assert.Equal(PlayerController.Lane.Right, PlayerController.lane);
		Run(20);
		Assert.Equal(PlayerController.laneRightX, PlayerController.playerX);
		Swipe(0, 150);
		Assert.Equal(1, GameScript.ObjectiveJumpCounter);
		Assert.Equal(PlayerController.CharacterState.Jump, PlayerController.state);
		Swipe(-30, 0);
		Swipe(0, -30);
		Assert.Equal(PlayerController.Lane.Right, PlayerController.lane);
		Assert.Equal(0, GameScript.ObjectiveSlideCounter);
	}
}
