// Stands in for NGUI's UIFont: a marker; nothing is drawn.
using UnityEngine;

public class UIFont : MonoBehaviour {
}
