// Stands in for the car-physics plug-in's CarDynamics: only the skidmarks link (the car does not drive itself).
using UnityEngine;

public class CarDynamics : MonoBehaviour {
	public Skidmarks skidmarks;
}
