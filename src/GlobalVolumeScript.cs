/*
 * Recomputes the shared Volume every frame from the slider and the mute toggle. While Escape is
 * held, it loads the first scene.
 */
using UnityEngine;

public class GlobalVolumeScript : MonoBehaviour
{
	public GameObject Obj_slider;
	public GameObject Obj_mute;
	public Texture MuteOnTexture;
	public Texture MuteOffTexture;
	public float Volume = 1.0f;	
	private bool Mute;

	void Start ()
	{	
	}
	
	void Update ()
	{
		Scr_GlobalVolume_update();

		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}

	private void Scr_GlobalVolume_update(){
		// Squaring the slider value scales volume nonlinearly: a slider value of 0.5 yields 0.25.
		Volume = Mathf.Pow(Obj_slider.GetComponent<UISlider>().value, 2);
		Mute = Obj_mute.GetComponent<GlobalVolumeMuteScript>().V_mute;
		
		if (Mute == false){Volume = 0;}
	}
}
