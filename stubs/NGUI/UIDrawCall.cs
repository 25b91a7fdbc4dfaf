// Stands in for NGUI's UIDrawCall: only its clipping kinds are used.
using UnityEngine;

public class UIDrawCall : MonoBehaviour {
	public enum Clipping {
		None,
		SoftClip,
	}
}
