/*
 * Toggles a looping sound on each press-down and swaps the button texture to match. While the
 * sound plays, each frame scales its volume by the shared global volume.
 */
using UnityEngine;

public class ButtonLoop : MonoBehaviour
{
	
	public Texture btnOn;
	public Texture btnOff;
	public GameObject VolumeObj;
	private float V_vol;

	void Start ()
	{
		// The starting volume is captured once so Update scales from this base instead of
		// compounding on the previous frame's result.
		V_vol = audio.volume;
	}

	void Update ()
	{
		if (audio.isPlaying) {
			GetComponent<AudioSource> ().volume = V_vol * VolumeObj.GetComponent<GlobalVolumeScript> ().Volume;
		}
	}
	
	void OnPress (bool pressed)
	{
		if (pressed) {
			OnPressDown ();
		}
	}

	private void OnPressDown ()
	{
		if (audio.isPlaying) {
			audio.Stop();
			GetComponent<UITexture>().mainTexture = btnOff;
		} else {
			audio.Play();
			audio.Play();
			GetComponent<UITexture>().mainTexture = btnOn;
		}
	}
}
