using UnityEngine;

/// <summary>
/// One shop item. OtherMode 0 sells its GameMode (ModeNUM = everything), 1 the rewind, 2 the ad removal.
/// </summary>
public class UpgateItem : MonoBehaviour {
	
	public UIButton m_Button;
	public UISprite m_SpriteBought;
	
	private GameMode m_GameMode;
	private int m_OtherMode;
	
	public GameMode GameMode{
		get{return m_GameMode;}
		set{m_GameMode = value;}
	}
	
	public int OtherMode{
		get{return m_OtherMode;}
		set{m_OtherMode = value;}
	}
	
	public void updateItem(){
		bool bought = isBought();
		m_Button.isEnabled = !bought;
		m_SpriteBought.enabled = bought;
	}
	
	private bool isBought(){
		if(m_OtherMode == 1){
			return GameSave.instance.rewindTime;
		}else if(m_OtherMode == 2){
			return GameSave.instance.removeAds;
		}else if(m_GameMode == GameMode.ModeNUM){
			return GameSave.instance.isUnLockAll();
		}
		return GameSave.instance.isUnLockMode(m_GameMode);
	}
	
	private PayManager.PayType getPayType(){
		if(m_OtherMode == 1){
			return PayManager.PayType.RewindTime;
		}else if(m_OtherMode == 2){
			return PayManager.PayType.RemoveAds;
		}else if(m_GameMode == GameMode.ModeNUM){
			return PayManager.PayType.UnLockAll;
		}
		// UnLockKids, UnLockFun and UnLockBaby share the values of their GameMode.
		return (PayManager.PayType)(int)m_GameMode;
	}
	
	void OnClick(){
		PayManager.instance.OnPay(getPayType());
	}
}
