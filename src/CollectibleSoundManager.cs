/*
 * Plays pickup sounds through one AudioSource; Start stores the instance in a static field, which
 * pickup scripts use to call playSound.
 */
using UnityEngine;

public class CollectibleSoundManager : MonoBehaviour {
	
	public static CollectibleSoundManager collectibleSoundManager;
	
	private AudioSource audioSource;
	public AudioClip[] audioClip;
	
	public const int SOUND_NONE = -1;
	public const int SOUND_COIN = 0x0;
	public const int SOUND_MAGNET = 0x1;
    public const int BHOPU = 0x2;
	private int currentSound = SOUND_NONE;
	//===============================================================================================
	
	//===============================================================================================
	// Use this for initialization
	void Start () {
		
		audioSource = gameObject.GetComponent<AudioSource>();
		collectibleSoundManager = this;
	}
	//===============================================================================================
	
	//===============================================================================================
	public void playSound(int clipId) {
		// Each id selects a fixed index in audioClip, so the array needs at least three clips.
		// Swapping the clip and calling Play cuts off any sound still playing, and unknown ids
		// such as SOUND_NONE do nothing.
		switch (clipId) {
			case SOUND_COIN:
					audioSource.clip = audioClip[0];
					audioSource.Play();
					currentSound = SOUND_COIN;
			break;
			
			case SOUND_MAGNET:
					audioSource.clip = audioClip[1];
					audioSource.Play();
					currentSound = SOUND_MAGNET;
			break;

           case BHOPU:
					audioSource.clip = audioClip[2];
					audioSource.Play();
					currentSound = SOUND_MAGNET;
			break;

			default:
			break;			
		}
	}
}
