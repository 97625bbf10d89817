/*
 * Caps the frame rate at 30 and, every frequency seconds, shows the frames counted over real
 * elapsed time in the attached GUIText; for example, 15 frames in 0.5 seconds shows 30 fps.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(GUIText))]
public class FPSCounter : MonoBehaviour {
    
    public float frequency = 0.5f;

    public static int FramesPerSec { get; protected set; }

    void Start() {
        StartCoroutine(FPS());
    }

    private IEnumerator FPS() {
        Application.targetFrameRate = 30;
        for(;;){
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Display it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
            guiText.text = FramesPerSec.ToString() + " fps";
        }
    }
}
