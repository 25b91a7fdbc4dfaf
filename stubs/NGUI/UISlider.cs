// Stands in for NGUI's UISlider: a value 0..1; a change is sent by name to eventReceiver.
using UnityEngine;

public class UISlider : MonoBehaviour {
	public GameObject eventReceiver;
	public string functionName;
	[SerializeField] private float m_Value = 1f;

	public float value{
		get{ return m_Value; }
		set{
			float v = Mathf.Clamp01(value);
			if(v == m_Value){
				return;
			}
			m_Value = v;
			if(eventReceiver != null && !string.IsNullOrEmpty(functionName)){
				eventReceiver.SendMessage(functionName);
			}
		}
	}
}
