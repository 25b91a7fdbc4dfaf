/*
 * One tile on the mode layer: either a game mode or, for ModeNUM, an offer to unlock all modes.
 * updateItem places mode tiles at x -250 for Fun and Normal and +250 for Kids and Baby. It shows
 * the lock sprite while the mode is locked, and the ModeNUM tile hides itself once everything is
 * unlocked. A click opens the level layer for an unlocked mode and starts a purchase otherwise.
 */
using UnityEngine;

public class ModeItem : MonoBehaviour {
	
	private const float UnLockX = 250f;
	private const float UnLockTime = 0.5f;
	
	public UIButton m_Button;
	public UISprite m_SpriteLock;
	
	private GameMode m_GameMode;
	public GameMode GameMode{
		get{return m_GameMode;}
		set{m_GameMode = value;}
	}
	
	// Use this for initialization
	void Awake() {
	}
	
	public void updateItem(){
		//初始化位置和是否显示锁
		if(m_GameMode == GameMode.ModeNUM){
			// The buy-all item keeps its place; it hides below once everything is unlocked.
		}else if(m_GameMode == GameMode.Fun || m_GameMode == GameMode.Normal){
			// Fun and Normal sit on the left and Kids and Baby on the right, 250 units from
			// centre.
			Vector3 localPos = transform.localPosition;
			localPos.x = -UnLockX;
			transform.localPosition = localPos;
		}else if(m_GameMode == GameMode.Kids || m_GameMode == GameMode.Baby){
			Vector3 localPos = transform.localPosition;
			localPos.x = UnLockX;
			transform.localPosition = localPos;
		}
		
		if(m_GameMode == GameMode.ModeNUM){
			if(GameSave.instance.isUnLockAll() && gameObject.activeSelf){
				gameObject.SetActive(false);
			}
		}else{
			if(GameSave.instance.isUnLockMode(m_GameMode)){
				m_SpriteLock.enabled = false;
			}else{
				m_SpriteLock.enabled = true;
			}
			
			if(GameSave.instance.isUnLockAll()){
				if(m_GameMode == GameMode.Fun || m_GameMode == GameMode.Normal){
					Vector3 localPos = transform.localPosition;
					localPos.x = -UnLockX;
					transform.localPosition = localPos;
				}else if(m_GameMode == GameMode.Kids || m_GameMode == GameMode.Baby){
					Vector3 localPos = transform.localPosition;
					localPos.x = UnLockX;
					transform.localPosition = localPos;
				}
			}
		}
	}
	
	/// <summary>
	/// Updates only the lock sprite and the buy-all tile's visibility, leaving positions alone.
	/// </summary>
	public void LockToUnLock(){
	
		if(m_GameMode == GameMode.ModeNUM){
			if(GameSave.instance.isUnLockAll() && gameObject.activeSelf){
				gameObject.SetActive(false);
			}
		}else{
			if(GameSave.instance.isUnLockMode(m_GameMode)){
				m_SpriteLock.enabled = false;
			}else{
				m_SpriteLock.enabled = true;
			}
		}
	}
	
	void OnClick(){

		if(m_GameMode == GameMode.ModeNUM){
			//购买全部模式解锁
			PayManager.instance.OnPay(PayManager.PayType.UnLockAll);
			
		}else{
			if(GameSave.instance.isUnLockMode(m_GameMode)){
				// The mode is stored before the push so that LevelLayer's tiles read this mode's
				// saved data.
				GameConfig.GameMode = m_GameMode;
				MainUIManager.instance.pushLayer(LevelLayer.instance);
			}else{
				//购买当前模式解锁
				PayManager.instance.OnPay((PayManager.PayType)(int)m_GameMode);
			}
		}
	}
}
