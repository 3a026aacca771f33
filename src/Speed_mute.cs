using UnityEngine;

public class Speed_mute : MonoBehaviour {
	public GameObject Slider;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPress (bool pressed)
	{
		if (pressed) {
			// Resets pitch to the midpoint, which ClonnerScript maps to 1.0.
			Slider.GetComponent<UISlider>().value = 0.5f;
		}
	}
}
