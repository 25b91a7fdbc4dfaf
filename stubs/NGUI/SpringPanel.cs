// Stands in for NGUI's SpringPanel: while enabled it pulls its object to target, then turns itself off.
using UnityEngine;

public class SpringPanel : MonoBehaviour {
	public Vector3 target = Vector3.zero;
	public float strength = 13f;

	void Update(){
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, 1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
		if((pos - target).magnitude < 1f){
			pos = target;
			enabled = false;
		}
		UIPanel.Scroll(transform, pos);
	}
}
