using UnityEngine;

/// <summary>
/// Menu unlock pop-up for a locked level: a free unlock by video (only while an ad is offered) or
/// buying all levels. Either result hides it and refreshes the level list.
/// </summary>
public class UnLockLayer : MainPopUpBase {
	
	public UIButton m_ButtonClose;
	public UIButton m_ButtonFree;
	public UIButton m_ButtonBuy;
	public UISprite m_SpriteFree;
	public UISprite m_SpriteBuy;
	
	private int m_unLockIndex;
	
	private static UnLockLayer _instance;
	
	public static UnLockLayer instance{
		get{return _instance;}
	}
	
	public int unLockLevel{
		get{return m_unLockIndex;}
		set{m_unLockIndex = value;}
	}
	
	void Awake(){
		_instance = this;
		
		UIEventListener.Get(m_ButtonClose.gameObject).onClick = OnClose;
		UIEventListener.Get(m_ButtonFree.gameObject).onClick = OnFree;
		UIEventListener.Get(m_ButtonBuy.gameObject).onClick = OnBuy;
	}
	
	private void OnClose(GameObject obj){
		MainUIManager.instance.hidePopUp(this);
	}
	
	private void OnFree(GameObject obj){
		AdsmogoMedia.instance.playMedia(AdsmogoMedia.MediaType.UnLock, m_unLockIndex);
	}
	
	private void OnBuy(GameObject obj){
		PayManager.instance.OnPay(PayManager.PayType.UnLockAllLevels);
	}
	
	public override void initLayer()
	{
		// Without an ad on offer the free button is hidden and the buy button moves to the middle.
		if(AdsmogoMedia.instance.haveMediaOfUnLock){
			m_ButtonFree.gameObject.SetActive(true);
			m_SpriteFree.gameObject.SetActive(true);
			
			m_ButtonFree.transform.localPosition = new Vector3(250f,-100f,0f);
			m_SpriteFree.transform.localPosition = new Vector3(-140f,-100f,0f);
			
			m_ButtonBuy.transform.localPosition = new Vector3(250f,30f,0f);
			m_SpriteBuy.transform.localPosition = new Vector3(-140f,30f,0f);
		}else{
			m_ButtonFree.gameObject.SetActive(false);
			m_SpriteFree.gameObject.SetActive(false);
			
			m_ButtonBuy.transform.localPosition = new Vector3(250f,-35f,0f);
			m_SpriteBuy.transform.localPosition = new Vector3(-140f,-35f,0f);
		}
	}
	
	public void callback_FinishMedia(){
		MainUIManager.instance.hidePopUp(this);
		
		LevelLayer.instance.updateAllLevels();
	}
}
