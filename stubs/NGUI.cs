// Stand-in for the two NGUI widgets that src/ uses: it draws nothing, a widget only keeps its values.
using UnityEngine;

public class UITexture : MonoBehaviour {
	public int width, height;
	public Texture mainTexture;
	public float alpha = 1;
}

public class UISlider : MonoBehaviour {
	public float value;
}
