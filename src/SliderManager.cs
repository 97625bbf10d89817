using UnityEngine;

public class SliderManager : MonoBehaviour 
{
    UISlider uiSlider;
	// Use this for initialization
	void Start () 
    {
        // Fetched once here, so the UISlider must be on this same object.
        uiSlider = gameObject.GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Copied every frame, so UserInput.Sensitivity always follows the slider.
        UserInput.Sensitivity = uiSlider.sliderValue;
	}
}
