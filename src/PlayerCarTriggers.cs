using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the parking place, beside its trigger collider. While colliders on the PlayerCar layer are
/// inside, ProgressNum (0..100) is the share of their bounds, seen from above (x-z), that lies in
/// the place's bounds; it is handed to GameUIManager.setParkingPer each physics step, and is 0 once
/// the car has left. A car half in gives 50.
/// </summary>
public class PlayerCarTriggers : MonoBehaviour {

	public static float ProgressNum = 0f;

	private Collider m_Place;
	//the car bodies inside the place (truck and trailer one each)
	private List<Collider> m_Cars = new List<Collider>();

	void Awake() {
		m_Place = GetComponent<Collider>();
		ProgressNum = 0f;
	}

	void OnTriggerEnter(Collider other) {
		addCar(other);
	}

	void OnTriggerStay(Collider other) {
		addCar(other);
	}

	void OnTriggerExit(Collider other) {
		m_Cars.Remove(other);
		updateProgress();
	}

	void FixedUpdate() {
		// Recomputed here too: a car destroyed inside the place (level up, replay) sends no exit.
		updateProgress();
		GameUIManager.setParkingPer((int)ProgressNum);
	}

	private void addCar(Collider other) {
		if (other.gameObject.layer != LayerMask.NameToLayer("PlayerCar")) {
			return;
		}
		if (!m_Cars.Contains(other)) {
			m_Cars.Add(other);
		}
		updateProgress();
	}

	/// <summary>
	/// Over all car colliders inside: area inside the place / their whole area. A trailer counts
	/// only while it touches the place.
	/// </summary>
	private void updateProgress() {
		float carArea = 0f;
		float inArea = 0f;
		for (int i = m_Cars.Count - 1; i >= 0; --i) {
			if (!m_Cars[i]) {
				m_Cars.RemoveAt(i);
				continue;
			}
			Bounds car = m_Cars[i].bounds;
			carArea += (car.max.x - car.min.x) * (car.max.z - car.min.z);
			if (m_Place) {
				Bounds place = m_Place.bounds;
				float x = Mathf.Min(car.max.x, place.max.x) - Mathf.Max(car.min.x, place.min.x);
				float z = Mathf.Min(car.max.z, place.max.z) - Mathf.Max(car.min.z, place.min.z);
				if (x > 0f && z > 0f) {
					inArea += x * z;
				}
			}
		}
		if (carArea <= 0f) {
			ProgressNum = 0f;
			return;
		}
		ProgressNum = Mathf.Clamp(inArea / carArea * 100f, 0f, 100f);
	}
}
