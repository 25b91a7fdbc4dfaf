using UnityEngine;

/// <summary>
/// Shows the scene objects tagged "Night" and hides those tagged "Day", or the reverse.
/// </summary>
public class DayNightManager {

	// effectLevel is not used: every quality shows the same objects.
	public void SetIsNight(bool isNight, EffectLevel effectLevel){
		// Both tags are searched before anything is hidden: an inactive object is not found by tag.
		GameObject[] nightObjects = GameObject.FindGameObjectsWithTag("Night");
		GameObject[] dayObjects = GameObject.FindGameObjectsWithTag("Day");

		for(int i=0;i<nightObjects.Length;i++){
			nightObjects[i].SetActive(isNight);
		}
		for(int i=0;i<dayObjects.Length;i++){
			dayObjects[i].SetActive(!isNight);
		}
	}
}
