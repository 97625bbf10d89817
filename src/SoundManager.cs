using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager soundManager;
	
	// true when the sound is off
	public bool state=false;
	
	void Awake()
	{
		soundManager=this;
	}
}
