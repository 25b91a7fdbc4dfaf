// Stands in for NGUI's TweenPosition: moves localPosition from where it is to a target.
using UnityEngine;

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos){
		TweenPosition tween = Prepare<TweenPosition>(go);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.Restart(duration);
		return tween;
	}

	protected override void Sample(float t){
		transform.localPosition = t >= 1f ? to : Vector3.Lerp(from, to, t);
	}
}
