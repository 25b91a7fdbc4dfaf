/*
 * Base for popup layers that slide by tweening their local position over TIME seconds.
 * getDisplayPixel gives the visible size in UI units: height is fixed at 1080 and width is scaled
 * by the camera aspect. moveLayerToCenter runs initLayer before sliding and calls
 * LayerToCenterFinish when done, and moveLayerToUpper calls LayerToUpperFinish. The other moves
 * clear their callbacks.
 */
using UnityEngine;

public abstract class GamePopUpBase : MonoBehaviour{
	//动画时间
	public const float TIME = 0.3f;
	public abstract void initLayer();
	public abstract void LayerToUpperFinish();
	public abstract void LayerToCenterFinish();
	
	//获取显示坐标范围
	protected Vector2 getDisplayPixel(){
		//获取摄像机
		Camera camera = transform.root.GetComponentInChildren<Camera>();//使用GetComponentInChildren搜索摄像机
		//获取UIRoot
		UIRoot uiRoot = transform.root.GetComponent<UIRoot>();
		//按屏幕宽高比计算宽度
		float pixelWidth = uiRoot.activeHeight * ((float)camera.pixelWidth/(float)camera.pixelHeight);
		
		// With activeHeight 1080 and a 1920x1080 camera, the width is 1080*(1920/1080) = 1920.
		return new Vector2(pixelWidth, 1080f);//无论哪种分辨率 height都为1080（都为16：9） width在[0,width]变化
	}
	
	//初始层显示
	public void showPopUpLayer(){
		if(!this.gameObject.activeSelf){
			this.gameObject.SetActive(true);
		}
	}
	
	//关闭层显示
	public void hidePopUpLayer(){
		if(this.gameObject.activeSelf){
			this.gameObject.SetActive(false);
		}
	}
	
	//移动到底部
	public void moveLayerToBottom(){
		TweenPosition tweenPosition = TweenPosition.Begin(this.gameObject,TIME,new Vector3(0,-getDisplayPixel().y,0));	//TIME==0.3f...0.3f内移动到底部
		// Clearing the receiver and callback stops a callback set by an earlier move on this
		// object from firing at the end of this one.
		tweenPosition.eventReceiver = null;
		tweenPosition.callWhenFinished = null;
	}
	
	//基类层移动到中间
	public void moveLayerToCenter(){
		// initLayer runs before the tween starts, so the layer is set up while it slides in.
		initLayer();
		TweenPosition tweenPosition = TweenPosition.Begin(this.gameObject,TIME,new Vector3(0,0,0));//0.3f内移动到中间
		tweenPosition.eventReceiver = this.gameObject;//绑定这个事件，也就是这个GameObject死了，这个事件也没了
		tweenPosition.callWhenFinished = "LayerToCenterFinish";
	}
	
	//基类层移动到上层
	public void moveLayerToUpper(){
		TweenPosition tweenPosition = TweenPosition.Begin(this.gameObject,TIME,new Vector3(0,getDisplayPixel().y,0));
		tweenPosition.eventReceiver = this.gameObject;
		tweenPosition.callWhenFinished = "LayerToUpperFinish";
	}
	
	//基类层移动到左侧
	public void moveLayerToLeft(){
		TweenPosition tweenPosition = TweenPosition.Begin(this.gameObject,TIME,new Vector3(-getDisplayPixel().x,0,0));
		tweenPosition.eventReceiver = null;
		tweenPosition.callWhenFinished = null;
	}
	
	//基类层移动到右侧
	public void moveLayerToRight(){
		TweenPosition tweenPosition = TweenPosition.Begin(this.gameObject,TIME,new Vector3(getDisplayPixel().x,0,0));
		tweenPosition.eventReceiver = null;
		tweenPosition.callWhenFinished = null;
	}
}
