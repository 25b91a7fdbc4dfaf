// Stands in for NGUI's UIDragScrollView: a marker; the code only switches the collider beside it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour {
}
