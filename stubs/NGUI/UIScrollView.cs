// Stands in for NGUI's UIScrollView: moves its own object; ResetPosition goes back to where it began.
using UnityEngine;

public class UIScrollView : MonoBehaviour {
	[SerializeField] private bool m_HasStart;
	[SerializeField] private Vector3 m_StartPosition;

	void Awake(){
		keepStart();
	}

	public void ResetPosition(){
		keepStart();
		UIPanel.Scroll(transform, m_StartPosition);
	}

	public void MoveRelative(Vector3 relative){
		keepStart();
		UIPanel.Scroll(transform, transform.localPosition + relative);
	}

	private void keepStart(){
		if(!m_HasStart){
			m_StartPosition = transform.localPosition;
			m_HasStart = true;
		}
	}
}
