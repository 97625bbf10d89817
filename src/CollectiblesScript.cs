/*
 * Animates, collects and recycles pickups, choosing behaviour by the GameObject name. Path coins
 * stay attached to a parent PathObject: once collected they only hide their renderer, and when
 * that segment is deactivated, Update restores their renderer and starting local position for
 * reuse. Spawned coin clones are destroyed when collected or left behind, while power-ups are
 * parked at z -4000 and deactivated. OnTriggerEnter applies each pickup's effect by setting static
 * flags on PlayerController and GameScript and playing a sound through CollectibleSoundManager.
 */
using UnityEngine;

public class CollectiblesScript : MonoBehaviour {

	//===============================================================================================
	// Collectibles names and types.
	public const string COIN = "Coin";
	public const string COIN1 = "Coin(Clone)";
	public const string MAGNET = "Magnet";
	public const string DIAMOND = "Diamond";
	public const string SKATES = "Skates";
	public const string MEGACOIN = "MegaCoin";
	public const string GLIDER = "GliderCollectible";
	public const string BUBBLE = "bubble";

	/// <summary>
	/// Overwritten by each instance in Awake, so it holds whichever collectible woke last.
	/// </summary>
	public static CollectiblesScript CollectibleScriptInstance;
	
	public GameObject glowEffect;
	
	private Vector3 glowScaleMax = new Vector3(0.7f, 0.7f, 0.7f);
	private Vector3 glowScaleMin = new Vector3(0.3f, 0.3f, 0.3f);
	private Vector3 glowScalefactor = new Vector3(0.1f, 0.1f, 0.1f);
	private bool glowTrigger = false;
	
	/// <summary>
	/// Frames left until glowTrigger flips; see the countdown in Update.
	/// </summary>
	private int glowScaleCounter = 0;
	
	private PathObject nextPointObject;
	public bool stateReset;
	private Vector3 localPositionOnStart;
	//===============================================================================================
	
	//===============================================================================================
	public static int SuitcaseCollectCounter = 0;
	//===============================================================================================
	
	//===============================================================================================
	void Awake(){
		CollectibleScriptInstance = this;
		// Diamond count kept across sessions under PARTCOLLECTED; OnTriggerEnter increments it and
		// saves it back.
		SuitcaseCollectCounter = PlayerPrefs.GetInt("PARTCOLLECTED");
	}
	
	// Use this for initialization
	void Start () {
        // Spawned clones only get a rotation and return early, so they never read a parent
        // PathObject or a starting position.
        if (transform.name == COIN1){
            // The rotation depends on position: x 2 and z 100 give 104 degrees, so neighbouring
            // coins spin out of phase.
            transform.Rotate(0, 0 + transform.position.z + transform.position.x*2, 180);
            return;
        }

		if (transform.name == COIN){
			// Path coins must sit under a parent with a PathObject component, which Update reads
			// every frame.
			nextPointObject = gameObject.transform.parent.GetComponent<PathObject>();
			renderer.enabled = true;
			localPositionOnStart = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}else{
            // Power-ups start deactivated and only run Update once something reactivates them.
            gameObject.SetActiveRecursively(false);
		}

		stateReset = true;

		if (transform.name == COIN){
			transform.Rotate(0 , 0 + transform.position.z + transform.position.x*2, 0);
		}else{
			glowScaleCounter = 0;
		}
	}
	//===============================================================================================
	
	//===============================================================================================
	// Update is called once per frame
	void Update () {
		
		if (transform.name == COIN) {
			// Restores a collected coin when its path segment has been deactivated; stateReset
			// limits this to once per cycle.
			if (!nextPointObject.activated && !stateReset){
				stateReset = true;
				renderer.enabled = true;
				gameObject.transform.localPosition = localPositionOnStart;
			}

			// Path coins stay idle until the camera is set and not rotating, their segment is
			// active, and they are at z 0 or beyond.
			if (!CameraScript.cameraSet || CameraScript.rotateCamera || !nextPointObject.activated 
				|| transform.position.z < 0 ){
				return;
			}
		}
		
		stateReset = false;
		
		// If the end cut scene is active then all collectibles other than path coins will be vanished away. 
		if (PlayerController.endCutscene && transform.name != COIN){
			gameObject.transform.position = new Vector3(0,0, -4000);
			stateReset = true;
			return;
		}
		
		// Counts from 10 down to 0 and flips glowTrigger on the next frame, so it toggles every 11
		// frames.
		if (glowScaleCounter == 0){
			
			glowTrigger = glowTrigger ? false : true;
			
			glowScaleCounter = 10;
		}else{
			glowScaleCounter--;
		}

		switch(transform.name){
			case COIN:
			case COIN1:
				transform.RotateAround(Vector3.up, 0.1f) ;

				// Magnet collection.
				if (PlayerController.magnetActivated && renderer.enabled){
					// Magnet pull: within 20 units the coin is collected, and within 80 it eases
					// each frame toward a point 5 right of and 10 above the player. The renderer
					// check keeps already collected path coins from counting again.
					if (Vector3.Distance(transform.position, new Vector3(PlayerController.playerX, PlayerController.playerY, PlayerController.playerZ)) < 20f){
						onCoinCollect();
					}else if (Vector3.Distance(transform.position, new Vector3(PlayerController.playerX, PlayerController.playerY, PlayerController.playerZ)) < 80f){
						transform.position = Vector3.Lerp(transform.position, new Vector3(PlayerController.playerX + 5, PlayerController.playerY + 10, PlayerController.playerZ), 5*Time.deltaTime);
					}
				}
			break;

			case MEGACOIN:
			case MAGNET:
			case DIAMOND:
			case GLIDER:
			case SKATES:
			case BUBBLE:
				// Rotate the glow effect around only for power ups.
                glowEffect.transform.RotateAround(Vector3.forward, 0.05f) ;
			break;
		}

		// Anything except a path coin that is at least 100 behind the player is removed; for
		// example, player z 500 removes an object at z 400. Clones are destroyed, while other
		// pickups are parked and deactivated for reuse.
		if (PlayerController.playerZ - 100 >= transform.position.z && transform.name != COIN){
			if (transform.name == COIN1){
				DestroyImmediate(gameObject);
			}else{
				gameObject.transform.position = new Vector3(0,0, -4000);
				stateReset = true;
				gameObject.SetActiveRecursively(false);
			}
		}

	}

	//===============================================================================================
	
	//===============================================================================================
	// If the player got collided with the collectible give it's effects and hide the collectible out
	// of the screen.
	void OnTriggerEnter (Collider theCollision) {

		// The object's own name picks the effect, whatever it collided with.
		switch(transform.name){
			case COIN:
			case COIN1:
				if (renderer.enabled){
					onCoinCollect();
				}
				break;

			case MAGNET:
				PlayerController.collectMagnet = true;
				GameScript.powerUpsCounter++;
				PlayerController.effectTime = Time.time;
				PlayerController.positionWhenMagnetActivated = PlayerController.playerZ;
				PlayerController.magnetActivated = true;
				CollectibleSoundManager.collectibleSoundManager.playSound(CollectibleSoundManager.SOUND_MAGNET);
			break;

			case MEGACOIN:
				// A mega coin adds 1000 coins directly and reuses the diamond flag for its pickup
				// effect.
				GameScript.currentCoinsCollected += 1000;
				GameScript.powerUpsCounter++;
				PlayerController.collectDiamond = true;
				PlayerController.effectTime = Time.time;
				CollectibleSoundManager.collectibleSoundManager.playSound(CollectibleSoundManager.SOUND_MAGNET);
			break;

			case DIAMOND:
				PlayerController.collectDiamond = true;
				GameScript.powerUpsCounter++;
				PlayerController.effectTime = Time.time;
				PlayerController.timeSinceDiamondActivated = Time.time;
				PlayerController.diamondActivated = true;
				GameScript.currentDiamondsCollected++;
				// Each diamond raises the persisted counter, saves it, and hands the new count to
				// the weekly challenge popup.
				SuitcaseCollectCounter++;
				PlayerPrefs.SetInt("PARTCOLLECTED",SuitcaseCollectCounter);
				WeeklyChallengeScript.weeklyChallengeInstance.isPopupFlag = true;
				WeeklyChallengeScript.weeklyChallengeInstance.partCollected = SuitcaseCollectCounter;
				WeeklyChallengeScript.weeklyChallengeInstance.showPopUpScreen();
				WeeklyChallengeScript.weeklyChallengeInstance.ShowTweenMessage();
				PlayerPrefs.SetInt("TIMERRESET",1);
				CollectibleSoundManager.collectibleSoundManager.playSound(CollectibleSoundManager.SOUND_MAGNET);
			break;

			case SKATES:
				PlayerController.collectMagnet = true;
				GameScript.powerUpsCounter++;
				PlayerController.skates = true;
				PlayerController.collectCoin = true;
				PlayerController.effectTime = Time.time;
				CollectibleSoundManager.collectibleSoundManager.playSound(CollectibleSoundManager.SOUND_MAGNET);
			break;

			case GLIDER:
				PlayerController.collectMagnet = true;
				GameScript.powerUpsCounter++;
				PlayerController.collectCoin = true;
				PlayerController.effectTime = Time.time;
				PlayerController.glider = true;
				CollectibleSoundManager.collectibleSoundManager.playSound(CollectibleSoundManager.SOUND_MAGNET);	
			break;

			case BUBBLE:
				PlayerController.effectTime = Time.time;
				GameScript.powerUpsCounter++;
				GuiButtonManager.guiButtonManager.guiButtonMask();
				CollectibleSoundManager.collectibleSoundManager.playSound(CollectibleSoundManager.SOUND_MAGNET);
			break;
		}

		// Hide the collectible under the ground if the collectible is not coin.
		if (transform.name != COIN){
			gameObject.transform.position = new Vector3(0,0, -4000);
			stateReset = true;
			gameObject.SetActiveRecursively(false);
		}	
	}
	//===============================================================================================

	//===============================================================================================
	private void onCoinCollect(){
		PlayerController.collectCoin = true;
		PlayerController.effectTime = Time.time;
		
		// With the bike active, each coin is worth 4 instead of 1.
		if (PlayerController.bikeActivated){
			GameScript.currentCoinsCollected += 4;
		}else{
			GameScript.currentCoinsCollected ++;
		}
		
		if (PlayerController.magnetActivated){
			GameScript.MagnetCoinCounter++;
		}
		
		// Clones are destroyed, but path coins are only hidden so that Update can restore them
		// when the segment is recycled.
		if (transform.name == COIN1){
			Destroy(gameObject);
		}else{
			renderer.enabled = false;
		}
		
		CollectibleSoundManager.collectibleSoundManager.playSound(CollectibleSoundManager.SOUND_COIN);
	}
	//===============================================================================================
}
