/*
 * Builds a 6×6 grid of sound tiles from a template at start, sized and placed relative to the
 * background texture. Each frame it maps touches, or the mouse position when there are no touches,
 * into background space and hit-tests every tile. A hit tile plays its clip at the global volume
 * and slider pitch, but only if its highlight child has faded. Every hit resets that highlight to
 * fully opaque, and Scr_button then fades it out again.
 */
using UnityEngine;

public class ClonnerScript : MonoBehaviour {
	private const int V_xconst = 6;
	private const int V_yconst = 6;
	public GameObject Obj_to_clone;
	public GameObject Obj_bg;
	public GameObject Obj_volume;
	public GameObject Obj_pitch;
	public AudioClip V_sound_null;
	private GameObject[,] V_obj = new GameObject[V_xconst,V_yconst];
	public AudioClip[] V_sound1 = new AudioClip[V_xconst];
	public AudioClip[] V_sound2 = new AudioClip[V_xconst];
	public AudioClip[] V_sound3 = new AudioClip[V_xconst];
	public AudioClip[] V_sound4 = new AudioClip[V_xconst];
	public AudioClip[] V_sound5 = new AudioClip[V_xconst];
	public AudioClip[] V_sound6 = new AudioClip[V_xconst];
	public Texture[] V_texture = new Texture[V_yconst];
	public Texture[] V_texture2 = new Texture[V_yconst];
	public int V_mode;
	
	private int i, j, k, k_max;
	private float V_scale_X, V_scale_Y, V_pos_Y;
	public float V_hight = 0.6f;
	
	// Use this for initialization
	void Start () {

		// Each tile gets an equal share of the background width, but only 60% of its height by
		// default. For example, an 1200×800 background gives 200×80 tiles.
		V_scale_X = 1F * Obj_bg.GetComponent<UITexture>().width / V_xconst;
		V_scale_Y = V_hight * Obj_bg.GetComponent<UITexture>().height / V_yconst;

		print(1F * Obj_bg.GetComponent<UITexture>().height);
		print(Obj_bg.GetComponent<UITexture>().height / (float)V_yconst);
		print(V_scale_Y);

		for (i = 0; i < V_xconst; i++) {
			for(j = 0; j < V_yconst; j++){
				// Clones start at the origin and are moved once they are parented below.
				GameObject orb = Instantiate(Obj_to_clone, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				V_obj[i,j] = orb.gameObject;

				orb.gameObject.GetComponent<UITexture>().width = (int)(V_scale_X);
				orb.gameObject.GetComponent<UITexture>().height = (int)(V_scale_Y);

				// Row j takes its clip from array V_sound(j+1), indexed by column i.
				if(j == 0){orb.gameObject.audio.clip = V_sound1[i];}
				if(j == 1){orb.gameObject.audio.clip = V_sound2[i];}
				if(j == 2){orb.gameObject.audio.clip = V_sound3[i];}
				if(j == 3){orb.gameObject.audio.clip = V_sound4[i];}
				if(j == 4){orb.gameObject.audio.clip = V_sound5[i];}
				if(j == 5){orb.gameObject.audio.clip = V_sound6[i];}

				orb.gameObject.transform.parent = gameObject.transform;
				// Scale is reset after parenting so the tile sizes come out in the parent's local
				// units.
				orb.gameObject.transform.localScale = new Vector3 (1, 1, 1);
				// Subtracting 3, half the column count, centres the columns on zero. Rows stack up
				// from a base at -0.675 of the half-height. With 200×80 tiles on an 800-high
				// background, column 0 is at x = -500, row 0 at y = -230 and row 5 at y = 170.
				orb.gameObject.transform.localPosition = new Vector3 (V_scale_X*(i-3 + 0.5f), -0.675f * (Obj_bg.GetComponent<UITexture>().height / 2f) + V_scale_Y * (j + 0.5f), 1);
				orb.gameObject.GetComponent<UITexture>().mainTexture = V_texture[j];
				orb.gameObject.GetComponent<Scr_button>().Obj_child.GetComponent<UITexture>().mainTexture = V_texture2[j];
			}
		}
		// The template is destroyed once all 36 clones exist.
		Destroy(Obj_to_clone);

	}
	
	// Update is called once per frame
	void Update () {
		// The hit tests below use the drawn tile sizes, in the background's space like the tiles.
		V_scale_X = 1F * Obj_bg.GetComponent<UITexture>().width / V_xconst;
		V_scale_Y = V_hight * Obj_bg.GetComponent<UITexture>().height / V_yconst;

			Input.multiTouchEnabled = true;                                  // включаем мультиташ
			k_max = Input.touchCount;                                        // узнаем количество одновременных тачей

		if (k_max > 0) {
			for (k = 0; k < k_max; k++) {                                    // в цикле проверяем все тачи экрана

				Vector3 v3position;
				v3position = new Vector3 ();
				// This maps screen pixels to -0.5..0.5 of the screen, then to background units. A
				// touch at three quarters of the screen width on a 1200-wide background gives x =
				// 300, the centre of column 4.
				v3position.x = (((Input.GetTouch(k).position.x) / Screen.width) -0.5f) * Obj_bg.GetComponent<UITexture>().width;
				v3position.y=  (((Input.GetTouch(k).position.y) / Screen.height) -0.5f) * Obj_bg.GetComponent<UITexture>().height;

				for (i = 0; i < V_xconst; i++) {
					for (j = 0; j < V_yconst; j++) {
						// These nested strict comparisons form a box test of half a tile on each
						// side, so a point exactly on a border hits no tile.
						if (v3position.x > V_obj [i, j].transform.localPosition.x - V_scale_X/2) {
							if (v3position.x < V_obj [i, j].transform.localPosition.x + V_scale_X/2) {
								if (v3position.y > V_obj [i, j].transform.localPosition.y - V_scale_Y/2) {
									if (v3position.y < V_obj [i, j].transform.localPosition.y + V_scale_Y/2) {
										// Holding a finger on a tile keeps resetting alpha to 1,
										// so the tile plays once per entry. It can retrigger only
										// after its highlight has faded by about 0.02, which takes
										// a couple of frames off the tile.
										if (V_obj [i, j].GetComponent<Scr_button> ().Obj_child.GetComponent<UITexture> ().alpha <= 0.98f) {
											V_obj [i, j].audio.volume = Obj_volume.GetComponent<GlobalVolumeScript> ().Volume;
											// UISlider values run from 0 to 1, so the pitch ranges
											// from 0.5 to 1.5. A slider value of 0.5 gives normal
											// pitch.
											V_obj [i, j].audio.pitch = 0.5f + Obj_pitch.GetComponent<UISlider>().value;
											V_obj [i, j].audio.Play ();
										}
										V_obj [i, j].GetComponent<Scr_button> ().Obj_child.GetComponent<UITexture> ().alpha = 1.0f;
									}
								}
							}
						}
					}
				}
			}

		} else {
			// This branch mirrors the touch branch but does not check mouse buttons, so merely
			// hovering over a tile triggers it.
			Vector3 v3position;
			v3position = new Vector3 ();
			v3position.x = (((Input.mousePosition.x) / Screen.width) -0.5f) * Obj_bg.GetComponent<UITexture>().width;
			v3position.y=  (((Input.mousePosition.y) / Screen.height) -0.5f) * Obj_bg.GetComponent<UITexture>().height;

			for (i = 0; i < V_xconst; i++) {
				for (j = 0; j < V_yconst; j++) {
					if (v3position.x > V_obj [i, j].transform.localPosition.x - V_scale_X/2) {
						if (v3position.x < V_obj [i, j].transform.localPosition.x + V_scale_X/2) {
							if (v3position.y > V_obj [i, j].transform.localPosition.y - V_scale_Y/2) {
								if (v3position.y < V_obj [i, j].transform.localPosition.y + V_scale_Y/2) {
									if (V_obj [i, j].GetComponent<Scr_button> ().Obj_child.GetComponent<UITexture> ().alpha <= 0.98f) {
										V_obj [i, j].audio.volume = Obj_volume.GetComponent<GlobalVolumeScript> ().Volume;
										V_obj [i, j].audio.pitch = 0.5f + Obj_pitch.GetComponent<UISlider>().value;
										V_obj [i, j].audio.Play ();
									}
									V_obj [i, j].GetComponent<Scr_button> ().Obj_child.GetComponent<UITexture> ().alpha = 1.0f;
								}
							}
						}
					}
				}
			}
		}
	}
}
