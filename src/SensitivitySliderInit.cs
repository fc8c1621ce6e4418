/*
 * Keeps this object's UISlider matched to the saved Sensitivity preference.
 */
using UnityEngine;

public class SensitivitySliderInit : MonoBehaviour {

	private UISlider mSlider;

	void Awake () 
	{
		mSlider = gameObject.GetComponent<UISlider>();
		float fSen = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
		// Maps sensitivity 1..7 onto slider 0..1; the default 3.2 gives (3.2-1)/6 ≈ 0.367.
		mSlider.sliderValue = (fSen - 1) / 6 ;
	}
	// Use this for initialization
	void Start () 
	{
		float fSen = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
		mSlider.sliderValue = (fSen - 1) / 6 ;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		float fSen = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
		// Reapplied every frame, so the slider keeps showing the stored value.
		mSlider.sliderValue = (fSen - 1) / 6 ;
	}
}
