/*
 * Popup that offers to unlock a level either by watching a media ad for the index in unLockLevel
 * or by paying to unlock all levels. initLayer rearranges the buttons depending on whether media
 * is available, and the two completion callbacks close the popup and refresh the level list.
 */
using UnityEngine;

public class GameUnLockLayer : GamePopUpBase
{
	public UIButton m_ButtonClose;
	public UIButton m_ButtonFree;
	public UIButton m_ButtonBuy;
	public UISprite m_SpriteFree;
	public UISprite m_SpriteBuy;

	/// <summary>
	/// Set through unLockLevel; OnFree passes it to the media call.
	/// </summary>
	private int m_unLockIndex;
	private static GameUnLockLayer _instance;
	public int unLockLevel
	{
		get{return m_unLockIndex;}
		set{m_unLockIndex = value;}
	}

	public static GameUnLockLayer instance
	{
		get { return _instance;}
	}
	
	private void Awake()
	{
		_instance = this;

		UIEventListener.Get(m_ButtonClose.gameObject).onClick = OnClose;
		UIEventListener.Get(m_ButtonFree.gameObject).onClick = OnFree;
		UIEventListener.Get(m_ButtonBuy.gameObject).onClick = OnBuy;
	}

	private void OnClose(GameObject obj)
	{
        GameUIManager.instance.popLayer();
    }

	private void OnFree(GameObject obj)
	{
		AdsmogoMedia.instance.playMedia(AdsmogoMedia.MediaType.UnLock, m_unLockIndex);
	}

	private void OnBuy(GameObject obj)
	{
		PayManager.instance.OnPay (PayManager.PayType.UnLockAllLevels);
	}

	public override void initLayer()
	{
        // If there is no advertising, disable the free button
		if(AdsmogoMedia.instance.haveMediaOfUnLock)
		{
			// With media available both rows show, buy above free; without it the free row is
			// hidden and buy sits at y -35, midway between the two rows.
			m_ButtonFree.gameObject.SetActive(true);
			m_SpriteFree.gameObject.SetActive(true);
			
			m_ButtonFree.transform.localPosition = new Vector3(250f,-100f,0f);
			m_SpriteFree.transform.localPosition = new Vector3(-140f,-100f,0f);
			
			m_ButtonBuy.transform.localPosition = new Vector3(250f,30f,0f);
			m_SpriteBuy.transform.localPosition = new Vector3(-140f,30f,0f);
		}
		else
		{
			m_ButtonFree.gameObject.SetActive(false);
			m_SpriteFree.gameObject.SetActive(false);
			
			m_ButtonBuy.transform.localPosition = new Vector3(250f,-35f,0f);
			m_SpriteBuy.transform.localPosition = new Vector3(-140f,-35f,0f);
		}
	}

	public override void LayerToCenterFinish()
	{
	}
	
	public override void LayerToUpperFinish()
	{
	}

	/// <summary>
	/// Either completion closes the popup and refreshes the levels so newly unlocked ones appear.
	/// </summary>
	public void callback_FinishUnLock()
	{
		GameUIManager.instance.popLayer();
		
		GameLevelLayer.instance.updateAllLevels();
	}
	
	public void callback_FinishMedia()
	{
		GameUIManager.instance.popLayer();
		
		GameLevelLayer.instance.updateAllLevels();
	}
}
