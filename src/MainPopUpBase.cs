/*
 * Base for popups that drop in from above. showPopUpLayer runs initLayer, then tweens the popup to
 * (0, 0, -1) in 0.2 seconds. hidePopUpLayer sends it back up to y 1080, where MainUIManager parks
 * popups at start.
 */
using UnityEngine;

public abstract class MainPopUpBase : MonoBehaviour {
	public const float TIME = 0.2f;
	
	public void showPopUpLayer(){
		
		initLayer();
		
		TweenPosition tp = TweenPosition.Begin(gameObject,TIME,new Vector3(0,0,-1));
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "showFinish";
		
		if(gameObject.GetComponent<UIPanel>())
		{
			// Starts the panel just under full opacity and tweens it to 1 during the move.
			gameObject.GetComponent<UIPanel>().alpha = 0.99f;
			TweenAlpha.Begin(gameObject,TIME,1);
		}
	}
	public void hidePopUpLayer(){
		
		TweenPosition tp= TweenPosition.Begin(gameObject,TIME,new Vector3(0,1080,-1));
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "HideFinish";
	}
	
	private void showFinish(){
	
	}
	private void HideFinish(){
	}
	
	public abstract void initLayer();
}
