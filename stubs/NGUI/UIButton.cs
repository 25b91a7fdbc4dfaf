// Stands in for NGUI's UIButton: enabled state through its own collider, the idle sprite and colour.
using UnityEngine;

public class UIButton : MonoBehaviour {
	[SerializeField] private string m_NormalSprite;
	public Color m_DefaultColor = Color.white;

	public bool isEnabled{
		get{
			Collider c = GetComponent<Collider>();
			return enabled && c != null && c.enabled;
		}
		set{
			Collider c = GetComponent<Collider>();
			if(c != null){
				c.enabled = value;
			}
		}
	}

	// Until set, the idle sprite is the one the sprite on this object shows.
	public string normalSprite{
		get{
			if(m_NormalSprite == null){
				UISprite sprite = GetComponent<UISprite>();
				if(sprite != null){
					return sprite.spriteName;
				}
			}
			return m_NormalSprite;
		}
		set{
			m_NormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if(sprite != null){
				sprite.spriteName = value;
			}
		}
	}

	// The idle colour; the widget on this object takes it at once.
	public Color defaultColor{
		set{
			m_DefaultColor = value;
			UIWidget widget = GetComponent<UIWidget>();
			if(widget != null){
				widget.color = value;
			}
		}
	}
}
