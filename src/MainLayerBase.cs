/*
 * Base for full-screen menu layers that slide sideways. pushLayer moves a layer one display width
 * left and popLayer moves it one width right, over 0.3 seconds, with its buttons off during the
 * move. When the tween ends, the layer that stopped at the origin is enabled, gets
 * layerEnabled(true) and re-enables the return button; any other layer is disabled.
 */
using UnityEngine;

public abstract class MainLayerBase : MonoBehaviour {
	
	public const float TIME = 0.3f;
	
	protected bool isEnabled;
	
	public bool IsEnabled {
		get { return isEnabled; }
		set { isEnabled = value; }
	}
	
	protected float getDisplayWidth(){
		
		Camera cameraTemp = transform.root.GetComponentInChildren<Camera>();
		UIRoot uiRootTemp = transform.root.GetComponent<UIRoot>();
		
		// Width in UI units for the current aspect: activeHeight 1080 on a 1920x1080 screen gives
		// 1920.
		float displayWidth = uiRootTemp.activeHeight * ((float)cameraTemp.pixelWidth / (float)cameraTemp.pixelHeight);
		return displayWidth;
	} 
	
	public void pushLayer(){
		GameTools.setButtonsEnable(gameObject,false,false);
		TweenPosition tp= TweenPosition.Begin(gameObject,TIME,new Vector3(transform.localPosition.x - getDisplayWidth(),0,0));
		tp.eventReceiver = gameObject;
		// The tween calls this method by name, so renaming pushFinish or popFinish breaks the
		// callback.
		tp.callWhenFinished = "pushFinish";
	}
	public void popLayer(){
		GameTools.setButtonsEnable(gameObject,false,false);
		TweenPosition tp= TweenPosition.Begin(gameObject,TIME,new Vector3(transform.localPosition.x + getDisplayWidth(),0,0));
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "popFinish";
	}
	
	public void pushFinish(){
		// The exact comparison relies on the tween ending exactly at its target; the layer that
		// ends at the origin is the one now on screen.
		if(transform.localPosition == Vector3.zero){
			isEnabled = true;
			GameTools.setButtonsEnable(gameObject,true,false);
			layerEnabled(true);

			setReturnButtonEnable();
			
		}else{
			isEnabled = false;
			GameTools.setButtonsEnable(gameObject,false,false);
			layerEnabled(false);
		}
	}
	
	public void popFinish(){
		
		if(transform.localPosition == Vector3.zero){
			isEnabled = true;
			GameTools.setButtonsEnable(gameObject,true,false);
			layerEnabled(true);
			
			setReturnButtonEnable();
		}else{
			isEnabled = false;
			GameTools.setButtonsEnable(gameObject,false,false);
			layerEnabled(false);
		}
	}
	
	private void setReturnButtonEnable()
	{
		MainUIManager.instance.setButtonEnableFinish(true);
	}
	
	
	public abstract void layerEnabled(bool enbaled);
	
	public abstract void initLayer();
}
