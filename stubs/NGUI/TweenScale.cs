// Stands in for NGUI's TweenScale: scales localScale from what it is to a target.
using UnityEngine;

public class TweenScale : UITweener {
	public Vector3 from;
	public Vector3 to;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale){
		TweenScale tween = Prepare<TweenScale>(go);
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.Restart(duration);
		return tween;
	}

	protected override void Sample(float t){
		transform.localScale = t >= 1f ? to : Vector3.Lerp(from, to, t);
	}
}
