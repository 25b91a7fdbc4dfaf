// Stands in for NGUI's UIRoot: the UI's height in virtual pixels.
using UnityEngine;

public class UIRoot : MonoBehaviour {
	public int activeHeight = 1080;
}
