// Stands in for NGUI's UIWidget: the base of sprites, labels and textures (colour, alpha, width).
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;

	public float alpha{
		get{ return color.a; }
		set{ color.a = value; }
	}

	// Nothing is drawn, so there is no pixel size to match.
	public void MakePixelPerfect(){
	}
}
