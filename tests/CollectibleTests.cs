/*
 * Drives the pickups, the bike's blinking effects and the collect sparkle through whole frames. It
 * checks the effects on the shared game statics, the sound, the weekly challenge popup and the
 * track. Item builds a pickup and Take sends it the player's trigger contact and runs the frame in
 * which it reacts.
 */
using UnityEngine;
using Xunit;

public class CollectibleTests : GameTest
{
	static CollectiblesScript Item(string name, GameObject path, float x, float z)
	{
		GameObject go = new GameObject(name);
		// Children of the PathObject are reset with the run; a null path leaves the pickup loose,
		// as the power-ups here are.
		go.transform.parent = path == null ? null : path.transform;
		go.transform.position = new Vector3(x, 3, z);
		go.AddComponent<Renderer>();
		CollectiblesScript item = go.AddComponent<CollectiblesScript>();
		item.glowEffect = new GameObject(name + "Glow");
		return item;
	}

	static void Take(CollectiblesScript item)
	{
		item.SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
		Run();
	}

	[Fact]
	public void CollectiblesGiveTheirEffectsAndLeaveTheTrack()
	{
		AudioSource audio = Add<AudioSource>("Sounds");
		CollectibleSoundManager sounds = audio.gameObject.AddComponent<CollectibleSoundManager>();
		sounds.audioClip = new[] { new AudioClip("coin"), new AudioClip("magnet"), new AudioClip("bhopu") };
		GuiButtonManager gui = Add<GuiButtonManager>("GUI");
		gui.mask = new GameObject("Mask");
		gui.mask.SetActiveRecursively(false);
		WeeklyChallengeScript weekly = Weekly(new GameObject("WeeklyChallengeScreen"));
		GameObject path = Add<PathObject>("Path").gameObject;
		CollectiblesScript[] coins = { Item("Coin", path, 0, 200), Item("Coin", path, 0, 210), Item("Coin", path, 13, 60), Item("Coin", path, 0, 150) };
		CollectiblesScript magnet = Item("Magnet", null, 0, 300), mega = Item("MegaCoin", null, 0, 300);
		CollectiblesScript diamond = Item("Diamond", null, 0, 300), bubble = Item("bubble", null, 0, 300);
		Player();
		CameraScript.cameraSet = true;

		Take(coins[0]);
		Assert.Equal(1, GameScript.currentCoinsCollected);
		Assert.Equal("coin", audio.clip.name);
		Assert.True(audio.isPlaying);
		Assert.False(coins[0].renderer.enabled);
		// On the bike one coin counts four: the total goes from 1 to 5.
		PlayerController.bikeActivated = true;
		Take(coins[1]);
		Assert.Equal(5, GameScript.currentCoinsCollected);
		PlayerController.bikeActivated = false;

		Take(magnet);
		Assert.True(PlayerController.magnetActivated);
		// A taken power-up is parked far behind the track and switched off.
		Assert.Equal(-4000f, magnet.transform.position.z);
		Assert.False(magnet.gameObject.active);
		Run();
		// With the magnet on, the coin in the right lane stays shown and is drawn off x 13 toward
		// the runner's lane.
		Assert.True(coins[2].renderer.enabled);
		Assert.True(coins[2].transform.position.x < 13);
		Run(30);
		Take(coins[2]);
		Assert.False(coins[2].renderer.enabled);
		Assert.True(coins[3].renderer.enabled);
		Assert.Equal(6, GameScript.currentCoinsCollected);

		Take(mega);
		Assert.Equal(1006, GameScript.currentCoinsCollected);
		Take(diamond);
		Assert.Equal(1, PlayerPrefs.GetInt("PARTCOLLECTED"));
		Assert.Equal("WEEKLY CHALLENGE DAY 1", weekly.WC_Message.text);
		Assert.True(weekly.WC_PopupObject.active);
		Take(bubble);
		Assert.True(gui.mask.active);

		// Ending the run deactivates the path, which puts its coins back, shown, where they were
		// placed.
		PlayerController.playerRun = false;
		Run();
		Assert.True(coins[0].renderer.enabled);
		Assert.Equal(new Vector3(0, 3, 200), coins[0].transform.position);
	}

	[Fact]
	public void TheBikesEffectsBlinkEveryFiveFramesWhileItMoves()
	{
		Animation bike = Add<Animation>("Bike");
		BikeController controller = bike.gameObject.AddComponent<BikeController>();
		Renderer effect = Add<Renderer>("Effect"), effect1 = Add<Renderer>("Effect1");
		controller.effect = effect.gameObject;
		controller.effect1 = effect1.gameObject;
		// The effects swap every five frames: after frames 1 to 4 effect is off and effect1 on,
		// frame 5 flips them, frame 10 flips them back.
		Run(4);
		Assert.False(effect.enabled);
		Assert.True(effect1.enabled);
		Run();
		Assert.True(effect.enabled);
		Assert.False(effect1.enabled);
		Run(5);
		Assert.False(effect.enabled);
		Run(40);
		Assert.True(bike.IsPlaying("move"));
	}

	[Fact]
	public void TheCollectSparkleShrinksAndGoesOut()
	{
		particleHandler sparkle = Add<particleHandler>("CollectSparkle");
		sparkle.obj = sparkle.gameObject.AddComponent<ParticleRenderer>();
		sparkle.obj.enabled = false;
		Run();
		sparkle.turnOn();
		// The sparkle starts at 1.6 × (1 − 10/30) ≈ 1.067 and shrinks; after 400 frames it is off
		// at size zero.
		Assert.Equal(1.6f * (1 - 10 / 30f), sparkle.obj.maxParticleSize, 4);
		Assert.True(sparkle.obj.enabled);
		Run(5);
		Assert.InRange(sparkle.obj.maxParticleSize, 0.01f, 1.59f);
		Assert.True(sparkle.obj.enabled);
		Run(400);
		Assert.False(sparkle.obj.enabled);
		Assert.Equal(0f, sparkle.obj.maxParticleSize, 6);
	}
}
