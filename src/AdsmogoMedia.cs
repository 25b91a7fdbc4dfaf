/*
 * Plays rewarded video ads through the Android activity and tracks the result. There are two
 * kinds: relive and level unlock. initMedia has to run first; until it has, playMedia only records
 * the request. The Java side replies with string callbacks: one sets both availability flags, the
 * other reports whether the video finished. A finished unlock saves the unlocked level and
 * notifies any open unlock layers. A finished relive notifies the crash layer. Both log an
 * analytics event labelled with game mode, car mode and level.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AdsmogoMedia : MonoBehaviour
{
	private static AdsmogoMedia _instance;
	public static AdsmogoMedia instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("AdsmogoMedia").AddComponent<AdsmogoMedia>();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Awake also assigns _instance, so a component placed in a scene replaces one created lazily
	/// by the getter.
	/// </summary>
	void Awake()
	{
		GUILog.instance.Log("AdsmogoMedia Awake");
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	private bool _init = false;
	private bool _haveMediaOfRelive = false;
	private bool _haveMediaOfUnLock = false;
	[DllImport("__Internal")]
	private static extern void _initMedia();
	public void initMedia()
	{
		// Repeated calls return here, so the Android init method is called at most once.
		if(_init)
			return;
		AndroidHandle.Call("AD_initMedia");
		_init = true;
	}
	
	[DllImport("__Internal")]
	private static extern void _playMediaOfRelive();
	private int m_unLockLevel = 0;
	public enum MediaType
	{
		UnLock,
		Relive,
	}
	private MediaType m_MediaType;
	public void playMedia(MediaType mediaType ,int unlockLevel = 0)
	{
		// The type and level are stored before the init check. A request made before init still
		// decides which handler a later finish callback reaches.
		m_MediaType = mediaType;
		m_unLockLevel = unlockLevel;
		// Before initMedia the request is dropped and is not replayed after init.
		if(_init == false)
			return;
		
		if(m_MediaType == MediaType.Relive)
		{
			AndroidHandle.Call("AD_playMedia_Relive");
		}
		else if(m_MediaType == MediaType.UnLock)
		{
			AndroidHandle.Call("AD_playMedia_UnLock");
		}
	}
	[DllImport("__Internal")]
	private static extern void _playMediaOfUnLock();

	public bool haveMediaOfRelive
	{
		get
		{
			return _haveMediaOfRelive;
		}
	}

	public bool haveMediaOfUnLock
	{
		get
		{
			return _haveMediaOfUnLock;
		}
	}
	
	/// <summary>
	/// One availability report drives both flags: "1" sets both true, and any other string sets
	/// both false.
	/// </summary>
	private void callback_Have(string have)
	{
		callback_HaveOfRelive(have);
		callback_HaveOfUnLock(have);
	}

	private void callback_HaveOfRelive(string have)
	{
		if(have.Equals("1"))
		{
			_haveMediaOfRelive = true;
		}
		else
		{
			_haveMediaOfRelive = false;
		}
	}
	
	private void callback_HaveOfUnLock(string have)
	{
		if(have.Equals("1"))
		{
			_haveMediaOfUnLock = true;
		}
		else
		{
			_haveMediaOfUnLock = false;
		}
	}
	
	/// <summary>
	/// Routing uses the type from the most recent playMedia call. Before any call, m_MediaType
	/// defaults to UnLock, its first member, with level 0.
	/// </summary>
	private void callback_Finish(string finish)
	{
		if(m_MediaType == MediaType.UnLock)
		{
			callback_FinishOfUnLock(finish);
		}
		else if(m_MediaType == MediaType.Relive)
		{
			callback_FinishOfRelive(finish);
		}
	}
	
	private void callback_FinishOfRelive(string finish)
	{
		if(finish.Equals("1"))
		{
			//播放完
			if(GameCrashLayer.instance != null)
			{
				GameCrashLayer.instance.callback_FinishMedia();
			}
			UMengMobclick.instance.onEvent(UMengKey.nKeyMediaRelive,GameConfig.GameMode + "_" + GameConfig.CarMode +"_"+GameConfig.Level);
		}
		else
		{
			//没播放完
		}
	}

	
	private void callback_FinishOfUnLock(string finish)
	{
		// Only "1" counts as watched to the end. The unlock is saved with the level captured in
		// playMedia before either layer is notified.
		if(finish.Equals("1"))
		{
			//播放完
			GameSave.instance.setLevelUnLock(GameConfig.GameMode,GameConfig.CarMode,m_unLockLevel);
			// Each layer is null-checked because either may not exist when the callback arrives.
			if(GameUnLockLayer.instance != null)
			{
				GameUnLockLayer.instance.callback_FinishMedia();
			}
			if(UnLockLayer.instance != null)
			{
				UnLockLayer.instance.callback_FinishMedia();
			}
			UMengMobclick.instance.onEvent(UMengKey.nKeyMediaUnLock,GameConfig.GameMode + "_" + GameConfig.CarMode +"_"+GameConfig.Level);
		}
		else
		{
			//没播放完
		}
	}
}
