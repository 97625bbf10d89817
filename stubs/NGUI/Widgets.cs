// Replacement for NGUI's widgets (UILabel, UIInput, UIImageButton, UISlider), NGUITools and tweens,
// written from this game's calls.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIInput : MonoBehaviour
{
	// shows what was typed
	public UILabel label;
}

// enabled says whether the button works
public class UIImageButton : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
	float value = 1f;
	public float sliderValue { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

public static class NGUITools
{
	// both ends included
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;

	protected abstract void Apply(float factor);

	void Update()
	{
		factor = Mathf.Clamp01(factor + (duration > 0 ? Time.deltaTime / duration : 1f));
		Apply(factor);
		// Plays once and then disables itself; the loop and ping-pong styles NGUI offers are
		// absent.
		if (factor < 1f)
			return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished);
	}

	public void Reset()
	{
		factor = 0;
		Apply(0);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float alpha = 1f;
	/// <summary>
	/// Only the alpha field changes here, whereas NGUI's TweenAlpha fades the widget's colour.
	/// </summary>
	protected override void Apply(float factor) { alpha = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float factor) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }
}
