/*
 * Fades a crash overlay with a TweenAlpha that Start stores statically and disables. playCrash
 * restarts the tween and clears crashEffectOver; AnimationFinished sets the flag and ends reviving
 * unless the player is in the end cutscene.
 */
using UnityEngine;

public class CrashEffectScript : MonoBehaviour {
	
	public static CrashEffectScript crashEffect;
	private static TweenAlpha tweenAlpha;
	
	public static bool crashEffectOver;
	
	//===============================================================================================
	void Awake(){
		
	}
	
	void Start () {
		crashEffect = this;
		
		tweenAlpha = gameObject.GetComponent<TweenAlpha>();
		tweenAlpha.alpha = 0;
		tweenAlpha.enabled = false;
	}	
	
	//===============================================================================================
	public static void playCrash(){
		
		// Needs Start to have run first, since the tween is only looked up there.
		crashEffectOver = false;
		tweenAlpha.enabled = true;
		tweenAlpha.Reset();

	}
	//===============================================================================================
	
	//===============================================================================================
	public void AnimationFinished(){
		crashEffectOver = true;
		
		if (PlayerController.state != PlayerController.CharacterState.EndCutscene){
			PlayerController.reviving = false;
		}

	}
	//===============================================================================================
}
