// Stands in for the car-physics plug-in's Wheel: only the brake the game sets.
using UnityEngine;

public class Wheel : MonoBehaviour {
	public float brake;
}
