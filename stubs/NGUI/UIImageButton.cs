// Stands in for NGUI's UIImageButton: a button that swaps its target sprite by state.
using UnityEngine;

public class UIImageButton : MonoBehaviour {
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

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
			if(target != null){
				target.spriteName = value ? normalSprite : disabledSprite;
			}
		}
	}
}
