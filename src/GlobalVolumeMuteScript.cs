/*
 * Flips the shared mute flag on each press-down and shows the matching texture. Both textures come
 * from the global volume object at start.
 */
using UnityEngine;

public class GlobalVolumeMuteScript : MonoBehaviour {
	
	public GameObject Obj_volume;

	private Texture btnOn;
	private Texture btnOff;
	/// <summary>
	/// True means sound is on: GlobalVolumeScript sets Volume to zero when this is false.
	/// </summary>
	public bool V_mute = true;

	void Start ()
	{
		btnOn = Obj_volume.GetComponent<GlobalVolumeScript>().MuteOnTexture;
		btnOff = Obj_volume.GetComponent<GlobalVolumeScript>().MuteOffTexture;
		GetComponent<UITexture>().mainTexture = btnOn;
	}
	
	void Update () {

	}

	void OnPress (bool pressed)
	{
		if (pressed) {
			OnPressDown ();
		}
	}
	
	private void OnPressDown ()
	{
		if (V_mute) {
			V_mute = false;
			GetComponent<UITexture>().mainTexture = btnOff;
		} else {
			V_mute = true;
			GetComponent<UITexture>().mainTexture = btnOn;
		}
	}
}
