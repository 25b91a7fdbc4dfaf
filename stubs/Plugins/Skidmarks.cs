// Stands in for the car-physics plug-in's Skidmarks: a marker; nothing is drawn.
using UnityEngine;

public class Skidmarks : MonoBehaviour {
}
