// Stands in for NGUI's UIPanel: alpha of its widgets and the clip region.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector2 clipSoftness;
	// Centre x, y and size z (width), w (height).
	public Vector4 baseClipRegion;

	// The older name of baseClipRegion.
	public Vector4 clipRange{
		get{ return baseClipRegion; }
		set{ baseClipRegion = value; }
	}

	public Vector4 finalClipRegion{
		get{ return baseClipRegion; }
	}
}
