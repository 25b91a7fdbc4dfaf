// Stands in for NGUI's UITweener: the base of the tweens. Runs once on unscaled time after delay,
// then turns itself off and sends callWhenFinished by name to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	[SerializeField] private float m_Elapsed;

	// The tween of this kind on go (added if missing), restarted; the caller sets from/to first.
	protected static T Prepare<T>(GameObject go) where T : UITweener {
		T tween = go.GetComponent<T>();
		if(tween == null){
			tween = go.AddComponent<T>();
		}
		return tween;
	}

	// A new run replaces the old one: its delay and callback are dropped.
	protected void Restart(float newDuration){
		duration = newDuration;
		delay = 0f;
		eventReceiver = null;
		callWhenFinished = null;
		m_Elapsed = 0f;
		enabled = true;
		if(duration <= 0f){
			Sample(1f);
		}
	}

	protected void Update(){
		m_Elapsed += Time.unscaledDeltaTime;
		if(m_Elapsed < delay){
			return;
		}
		float t = duration > 0f ? Mathf.Clamp01((m_Elapsed - delay) / duration) : 1f;
		Sample(t);
		if(t >= 1f){
			// Off before the callback, so a tween the callback begins here keeps running.
			enabled = false;
			if(eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)){
				eventReceiver.SendMessage(callWhenFinished);
			}
		}
	}

	// Applies the value at t (0..1); t 1 gives the end value exactly.
	protected abstract void Sample(float t);
}
