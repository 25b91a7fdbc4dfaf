// Stands in for NGUI's TweenAlpha: fades the alpha of the object's widget, or else of its panel.
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from;
	public float to;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha){
		TweenAlpha tween = Prepare<TweenAlpha>(go);
		tween.from = tween.current;
		tween.to = alpha;
		tween.Restart(duration);
		return tween;
	}

	private float current{
		get{
			UIWidget widget = GetComponent<UIWidget>();
			if(widget != null){
				return widget.alpha;
			}
			UIPanel panel = GetComponent<UIPanel>();
			return panel != null ? panel.alpha : 1f;
		}
		set{
			UIWidget widget = GetComponent<UIWidget>();
			if(widget != null){
				widget.alpha = value;
				return;
			}
			UIPanel panel = GetComponent<UIPanel>();
			if(panel != null){
				panel.alpha = value;
			}
		}
	}

	protected override void Sample(float t){
		current = t >= 1f ? to : Mathf.Lerp(from, to, t);
	}
}
