/*
 * Runs navigation in the menu scene. All layers and popups stay active, and visibility comes from
 * position: layers wait one display width to the right, popups wait at y 1080, and the current
 * layer sits at the origin. m_ArrayList works as a stack of MainLayerBase with MainLayer at the
 * bottom; pushLayer slides the top layer out and the new one in, popLayer does the reverse, and
 * both drive the return button and a background shade. A popup shown over the top layer disables
 * that layer's buttons until it is hidden.
 */
using UnityEngine;
using System.Collections;

public class MainUIManager : MonoBehaviour {
	
	//所有的UI界面，恒定true，通过移位实现UI显示隐藏
	public GameObject[] m_AllLayers;
	
	public GameObject[] m_AllPopUp;
	
	private static MainUIManager _instance;
	/// <summary>
	/// Static, so the recommendation data loads only on the first Awake in a run, even if the scene
	/// loads again.
	/// </summary>
	private static bool s_RecommendLoaded;
	
	public UITexture m_TextureShade;
	public UITexture m_TextureShade_PopUp;
	
	public UIButton m_ButtonReturn;
	public Vector3 m_ButtonReturnEnable;
	public Vector3 m_ButtonReturnDisable;
	
	//使用一个数组模拟压栈出栈操作
	public ArrayList m_ArrayList = new ArrayList();
	
	public static MainUIManager instance{
		get{return _instance;}
	}
	
	Vector2 getDisplayPixel(){
		Camera cameraTemp = transform.root.GetComponentInChildren<Camera>();
		UIRoot uiRootTemp = transform.root.GetComponent<UIRoot>();
		float displayWidth = uiRootTemp.activeHeight * ((float)cameraTemp.pixelWidth / (float)cameraTemp.pixelHeight);
		return new Vector2(displayWidth,1080);
	}
	
	void Awake(){
		
		UIPanel uipanel = transform.root.GetComponent<UIPanel>();
		uipanel.clipping = UIDrawCall.Clipping.SoftClip;
		uipanel.clipSoftness = new Vector2(1,1);
		// Clips to the visible area: the display width by 1080 units.
		uipanel.clipRange = new Vector4(0,0,getDisplayPixel().x,getDisplayPixel().y);
		
		MusicControl.instance.PlayMusic(MusicEnum.Menu);
		
		// Ads are set up by PluginSave; the recommended games load once a run.
		PluginSave save = PluginSave.instance;
		AdsMogoBanner.instance.showBanner();
		if(!s_RecommendLoaded){
			s_RecommendLoaded = true;
			XQGameRecommendData.instance.loadLocalData();
			XQGameRecommendData.instance.loadOnLineData();
		}
		
		_instance = this;
		
		for(int i=0;i<m_AllLayers.Length;i++){
			m_AllLayers[i].SetActive(true);
		}
		
		for(int i=0;i<m_AllPopUp.Length;i++){
			m_AllPopUp[i].SetActive(true);
		}
		
		UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturn;
		
	}
	
	// Use this for initialization
	void Start () {
		
		for(int i=0;i<m_AllPopUp.Length;i++){
			m_AllPopUp[i].transform.localPosition = new Vector3(0,1080,0);
		}
		
		Camera cameraTemp = transform.root.GetComponentInChildren<Camera>();
		UIRoot uiRootTemp = transform.root.GetComponent<UIRoot>();
		
		float displayWidth = uiRootTemp.activeHeight * ((float)cameraTemp.pixelWidth / (float)cameraTemp.pixelHeight);
		
		for(int i=0;i<m_AllLayers.Length;i++){
			//所有的UI都置于最右侧
			m_AllLayers[i].transform.localPosition = new Vector3(displayWidth,0,0);
		}
		
		//在最初始的主界面
		MainLayer.instance.transform.localPosition = new Vector3(0,0,0);
		
		MainLayer.instance.initLayer();
		
		m_ArrayList.Add(MainLayer.instance);
		
		// The return button's scene position is where it shows; when hidden it sits at x = -120 at
		// the same height.
		m_ButtonReturnEnable = m_ButtonReturn.transform.localPosition;
		m_ButtonReturnDisable = new Vector3(-120,m_ButtonReturnEnable.y,m_ButtonReturnEnable.z);
		m_ButtonReturn.transform.localPosition = m_ButtonReturnDisable;
		
		m_TextureShade.alpha = 0;
		m_TextureShade_PopUp.alpha = 0;
		m_ButtonReturn.enabled = false;
		
		Debug.Log("MainUIManager - Start");
	}
	
	void setShadeEnable(bool enabled){
		
		// Skips when the shade is already at the target alpha, so repeated calls don't restart a
		// tween.
		if(enabled && m_TextureShade.alpha == 1){
			return;
		}
		
		if(!enabled && m_TextureShade.alpha == 0){
			return;
		}
		
		if(enabled){
			TweenAlpha ta =TweenAlpha.Begin(m_TextureShade.gameObject,0.6f,1);
			// The fade-in waits 0.3 seconds, the layer slide time, then takes 0.6 seconds.
			ta.delay = 0.3f;
    	}else{
  	    	TweenAlpha.Begin(m_TextureShade.gameObject,0.3f,0);		
		}
	}
	
	void setShadeEnable_PopUp(bool enabled){
		
		if(enabled && m_TextureShade_PopUp.alpha == 1){
			return;
		}
		
		if(!enabled && m_TextureShade_PopUp.alpha == 0){
			return;
		}
		
		if(enabled){
			TweenAlpha.Begin(m_TextureShade_PopUp.gameObject,0.6f,1);
		}else{
  	    	TweenAlpha.Begin(m_TextureShade_PopUp.gameObject,0.3f,0);		
		}
	}
	

	public void setButtonEnable(bool enabled){
		bool originEnabled = m_ButtonReturn.enabled;
		
		m_ButtonReturn.enabled = enabled;
		
		if(enabled){
			TweenPosition tweenPosition = TweenPosition.Begin(m_ButtonReturn.gameObject,0.3f,m_ButtonReturnEnable);
			// A button that was off waits out the 0.3-second layer slide before sliding in; a
			// button already on moves at once.
			if(!originEnabled){
				tweenPosition.delay = 0.3f;
			}else{
				tweenPosition.delay = 0;
			}
			
		}else{
			GameTools.setButtonsEnable(m_ButtonReturn.gameObject,false,false);
			TweenPosition tweenPosition = TweenPosition.Begin(m_ButtonReturn.gameObject,0.3f,m_ButtonReturnDisable);
			tweenPosition.delay = 0;
		}
	}
	
	public void setButtonEnableFinish(bool enable){
		GameTools.setButtonsEnable(m_ButtonReturn.gameObject,enable,false);
	}
	
	void OnReturn(GameObject obj){
		popLayer();
	}
	
	public void pushLayer(MainLayerBase toLayer){
		// Needs a non-empty stack; Start puts MainLayer at the bottom.
		MainLayerBase fromLayer = (MainLayerBase)m_ArrayList[m_ArrayList.Count - 1];
		
		fromLayer.pushLayer();
		toLayer.pushLayer();
		
		m_ArrayList.Add(toLayer);
		
		toLayer.initLayer();
		
		// Return clicks stay off until the incoming layer's pushFinish turns them back on.
		setButtonEnableFinish(false);
		if(!toLayer.Equals(MainLayer.instance)){
			setShadeEnable(true);
			setButtonEnable(true);
		}
	}
	
	public void popLayer(){
		
		MainLayerBase fromLayer = (MainLayerBase)m_ArrayList[m_ArrayList.Count - 1];
		
		fromLayer.popLayer();
		
		// Needs at least two entries on the stack, or this index is out of range.
		MainLayerBase toLayer = (MainLayerBase)m_ArrayList[m_ArrayList.Count - 2];
		toLayer.popLayer();
		
		m_ArrayList.RemoveAt(m_ArrayList.Count - 1);
		
		//设置界面是否可以点击
		setButtonEnableFinish(false);
		
		toLayer.initLayer();
		
		//开关主界面退出按钮
		if(toLayer.Equals(MainLayer.instance))
		{
			setShadeEnable(false);
			setButtonEnable(false);
		}
	}
	
	public void showPopUp(MainPopUpBase layer){
		MainLayerBase fromLayer = (MainLayerBase)m_ArrayList[m_ArrayList.Count - 1];
		
		GameTools.setButtonsEnable(fromLayer.gameObject,false,false);
		
		layer.showPopUpLayer();
		
		// Only the settings popup gets its own shade.
		if(layer.Equals(SettingLayer.instance)){
			setShadeEnable_PopUp(true);
		}
	}
	
	public void hidePopUp(MainPopUpBase layer){
		layer.hidePopUpLayer();
		
		MainLayerBase fromLayer = (MainLayerBase)m_ArrayList[m_ArrayList.Count - 1];
		
		GameTools.setButtonsEnable(fromLayer.gameObject,true,false);
		
		if(layer.Equals(SettingLayer.instance)){
			setShadeEnable_PopUp(false);
		}
	}
}
