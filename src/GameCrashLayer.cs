using UnityEngine;
using System.Collections;

/// <summary>
/// Crash pop-up when there is no rewind: retry, menu, relive by video ad (shown only while an ad is
/// offered) and buying the rewind. A watched ad or a paid rewind takes the player to the replay
/// pop-up.
/// </summary>
public class GameCrashLayer : GamePopUpBase
{
	public UIButton m_ButtonRetry;
	public UIButton m_ButtonMenu;
	public UIButton m_ButtonRelive;
	public UIButton m_ButtonRewind;

	private static GameCrashLayer _instance;

	public static GameCrashLayer instance
	{
		get { return _instance;}
	}

	private void Awake()
	{
		_instance = this;

		UIEventListener.Get(m_ButtonRetry.gameObject).onClick = OnRetry;
		UIEventListener.Get(m_ButtonMenu.gameObject).onClick = OnMenu;
		UIEventListener.Get(m_ButtonRelive.gameObject).onClick = OnRelive;
		UIEventListener.Get(m_ButtonRewind.gameObject).onClick = OnRewind;
	}

	private void OnRetry(GameObject obj)
	{
		UMengMobclick.instance.GameAnalytics_FailLevel(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level);
		GameTools.LoadLevel(SceneName.LevelName(GameConfig.CarMode,GameConfig.Level));
	}

	private void OnMenu(GameObject obj)
	{
		UMengMobclick.instance.GameAnalytics_FailLevel(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level);
		GameTools.LoadLevel(SceneName.nMain);
	}

	private void OnRelive(GameObject obj)
	{
		AdsmogoMedia.instance.playMedia(AdsmogoMedia.MediaType.Relive);
	}

	private void OnRewind(GameObject obj)
	{
		PayManager.instance.OnPay(PayManager.PayType.RewindTime);
	}

	public override void initLayer()
	{
		// Without an ad to show, there is no relive button.
		m_ButtonRelive.gameObject.SetActive(AdsmogoMedia.instance.haveMediaOfRelive);
	}

	public override void LayerToCenterFinish()
	{
	}

	public override void LayerToUpperFinish()
	{
	}

	//the rewind was bought
	public void callback_FinishUnLock()
	{
		toRePlayLayer();
	}

	//the relive video was watched
	public void callback_FinishMedia()
	{
		toRePlayLayer();
	}

	/// <summary>
	/// Only while this pop-up is the one shown. The replay pop-up is pushed over it: this one goes
	/// down out of sight and the shade stays; GameRePlayLayer's resume clears the whole stack.
	/// Player already stands the replay at its last frame (callback_Crash launched it).
	/// </summary>
	private void toRePlayLayer()
	{
		if (GameUIManager.instance == null)
		{
			return;
		}
		ArrayList layers = GameUIManager.instance.ArrayList;
		if (layers.Count == 0 || layers[layers.Count - 1] != (object)this)
		{
			return;
		}
		GameRePlayLayer.instance.Reset = true;
		GameUIManager.instance.pushLayer(GameRePlayLayer.instance);
	}
}
