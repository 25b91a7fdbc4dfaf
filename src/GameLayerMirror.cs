using UnityEngine;

/// <summary>
/// The two mirror buttons of the inside view: holding one shows that mirror.
/// </summary>
public class GameLayerMirror : MonoBehaviour {

	public UIButton m_ButtonMirrorLeft;
	public UIButton m_ButtonMirrorRight;

	void Awake(){
		UIEventListener.Get(m_ButtonMirrorLeft.gameObject).onPress = OnMirrorLeft;
		UIEventListener.Get(m_ButtonMirrorRight.gameObject).onPress = OnMirrorRight;
		//hidden until the inside view
		m_ButtonMirrorLeft.gameObject.SetActive(false);
		m_ButtonMirrorRight.gameObject.SetActive(false);
	}

	public void showMirrorUI(){
		m_ButtonMirrorLeft.gameObject.SetActive(true);
		m_ButtonMirrorRight.gameObject.SetActive(true);
	}

	public void hideMirrorUI(){
		m_ButtonMirrorLeft.gameObject.SetActive(false);
		m_ButtonMirrorRight.gameObject.SetActive(false);
		// A hidden button gets no release, so the mirrors are put away here.
		if(Player.Instance() != null){
			Player.Instance().LeftMirrorOut();
			Player.Instance().RightMirrorOut();
		}
	}

	private void OnMirrorLeft(GameObject obj, bool pressed){
		if(pressed){
			Player.Instance().LeftMirrorIn();
		}else{
			Player.Instance().LeftMirrorOut();
		}
	}

	private void OnMirrorRight(GameObject obj, bool pressed){
		if(pressed){
			Player.Instance().RightMirrorIn();
		}else{
			Player.Instance().RightMirrorOut();
		}
	}
}
