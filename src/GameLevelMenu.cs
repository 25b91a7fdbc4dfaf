/*
 * Two UIButton subclasses act as toggles. isOn is true while the button is disabled, and setting
 * it also shows or hides a child "on" sprite found by name in Awake.
 */
using UnityEngine;

//按钮锁定状态
public class ButtonControlDirection : UIButton {

	public UISprite m_SpriteOn;

	void Awake() {
		m_SpriteOn = this.transform.FindChild("Sprite On").GetComponent<UISprite>();
	}

	public bool isOn {
		get { return !isEnabled; }
		set{
			isEnabled = !value;
			if(m_SpriteOn != null){
				m_SpriteOn.enabled = value;
			}
		}
	}
	
}

public class ButtonControlMode : UIButton {
	
	public UISprite m_SpriteOn;
	
	void Awake() {
		m_SpriteOn = this.transform.FindChild("Sprite  -On").GetComponent<UISprite>();
	}
	
	public bool isOn {
		get { return !isEnabled; }
		set{
			isEnabled = !value;
			if(m_SpriteOn != null){
				m_SpriteOn.enabled = value;
			}
		}
	}
	
}
