/*
 * Publishes the instance that last ran Awake through a static field. guiButtonMask turns on the
 * mask object and its children; the pause flags are shared statics.
 */
using UnityEngine;

public class GuiButtonManager : MonoBehaviour
{
	public static GuiButtonManager guiButtonManager;
	
	public static bool pauseEnabled=false;
	public static bool pausedDueToCollisionWithTutorial=false;
	public static int currentTimeForPause;
	
	public GameObject mask;
	
	void Awake()
	{
		guiButtonManager=this;
	}
	
	public void guiButtonMask()
	{
		mask.SetActiveRecursively(true);
	}
}
