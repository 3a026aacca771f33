/*
 * Gives the tile's child highlight the tile's size, hides it at start and fades it by 0.01 alpha
 * per frame. ClonnerScript resets the alpha to 1 on a hit.
 */
using UnityEngine;

public class Scr_button : MonoBehaviour {
	public GameObject Obj_child;
	public int V_mode;

	// Use this for initialization
	void Start () {
		// If the tile has several children, each one is hidden and resized, but Obj_child ends up
		// as the last.
		foreach (Transform child in transform) {
			Obj_child = child.gameObject;
			Obj_child.GetComponent<UITexture> ().alpha = 0;
			Obj_child.GetComponent<UITexture>().width = GetComponent<UITexture>().width;
			Obj_child.GetComponent<UITexture>().height = GetComponent<UITexture>().height;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Starting from 1, the fade reaches zero after about 100 frames.
		if (Obj_child.GetComponent<UITexture> ().alpha >= 0) {
			Obj_child.GetComponent<UITexture> ().alpha -= 0.01f;
		}
	}
}
