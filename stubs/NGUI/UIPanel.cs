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

	// Moved against the panel's own movement while it scrolls, so the clipped window stays put.
	public Vector2 clipOffset;

	public Vector4 finalClipRegion{
		get{ return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
	}

	// Moves the panel's object and its clip window the other way.
	public static void Scroll(Transform t, Vector3 to){
		UIPanel panel = t.GetComponent<UIPanel>();
		if(panel != null){
			panel.clipOffset = panel.clipOffset - (Vector2)(to - t.localPosition);
		}
		t.localPosition = to;
	}
}
