/*
 * Owns the game scene's stack of popup layers and the static callbacks that move the game between
 * states. pushLayer and popLayer keep the topmost popup at the center, slide covered ones away,
 * fade a shade behind them and toggle the game layer's buttons. Callbacks such as callback_Crash
 * and callback_Defeat check GameStateManager and push the matching popup. Layer positions come
 * from getDisplayPixel, so they fit the screen's aspect ratio.
 */
using UnityEngine;
using System.Collections;

public class GameUIManager : MonoBehaviour
{
	public GameObject[] m_AllLayers;
	public UITexture m_TextureShade;

	/// <summary>
	/// Popup stack; the last element is the popup on screen. GameRePlayLayer clears it directly
	/// when play resumes.
	/// </summary>
	private System.Collections.ArrayList m_ArrayList = new System.Collections.ArrayList();

    public System.Collections.ArrayList ArrayList
    {
        get { return m_ArrayList;}
        set { m_ArrayList = value;}
    }

    private static GameUIManager _instance;
	
	public static GameUIManager instance
	{
		get { return _instance;}
	}

    /// <summary>
    /// Visible size in UI units: height fixed at 1080, width scaled by the camera's aspect, e.g.
    /// activeHeight 1080 on a 1920x1080 camera gives 1920.
    /// </summary>
    protected Vector2 getDisplayPixel()
    {
        Camera camera = transform.root.GetComponentInChildren<Camera>();
        UIRoot root = transform.root.GetComponent<UIRoot>();

        float width = root.activeHeight * ((float)camera.pixelWidth / (float)camera.pixelHeight);
        return new Vector2(width, 1080f);
    }
	
	private void Awake()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("static");

		for (int i=0; i<objs.Length; ++i)
		{
			StaticBatchingUtility.Combine(objs[i]);
		}

		UIPanel panel = transform.root.GetComponent<UIPanel>();

		panel.clipping = UIDrawCall.Clipping.SoftClip;
		panel.clipSoftness = new Vector2(1f,1f);

        // Clips the panel to one screen so layers parked off-screen are not drawn.
        panel.clipRange = new Vector4(0,0,getDisplayPixel().x, getDisplayPixel().y);

		_instance = this;
		
		for (int i=0; i<m_AllLayers.Length; ++i)
		{
			m_AllLayers[i].SetActive(true);
		}

		m_TextureShade.alpha = 0f;

		transform.root.localPosition = new Vector3(0f,30000f,0f);
        UMengMobclick.instance.GameAnalytics_StartLevel(GameConfig.GameMode, GameConfig.CarMode, GameConfig.Level);

	}
	
	private void Start()
	{
		// All layers after the first wait one screen width to the right; pause and crash popups
		// wait one screen above, the replay popup one screen below.
		for (int i = 0; i < m_AllLayers.Length; ++i)
		{
			if(i>=1)
			{
                m_AllLayers[i].transform.localPosition = new Vector3(getDisplayPixel().x, 0f, 0f);
			}
		}

		GameLayer.instance.gameObject.SetActive(true);
        
        PauseLayer.instance.transform.localPosition = new Vector3(0f, getDisplayPixel().y, 0f);

        GameCrashLayer.instance.transform.localPosition = new Vector3(0f, getDisplayPixel().y, 0f);

        GameRePlayLayer.instance.transform.localPosition = new Vector3(0f, -getDisplayPixel().y, 0f);

	}

	private void setShadeEnable(bool enabled)
	{
		// Returns early when the shade is already at the requested alpha; showing fades in over
		// 0.6 s after a 0.3 s delay, hiding fades out over 0.3 s.
		if (enabled && m_TextureShade.alpha == 1f) 
		{
			return;
		}

		if (!enabled && m_TextureShade.alpha == 0f) 
		{
			return;
		}

		if(enabled)
		{
			TweenAlpha tween = TweenAlpha.Begin(m_TextureShade.gameObject, 0.6f, 1f);
			tween.delay = 0.3f;
		}
		else
		{
			TweenAlpha.Begin(m_TextureShade.gameObject, 0.3f, 0f);
		}
	}

	public void pushLayer(GamePopUpBase toLayer)
	{		
		// The game layer's buttons stay disabled while any popup is on the stack.
		GameTools.setButtonsEnable (GameLayer.instance.gameObject, false);

		if (m_ArrayList.Count == 0) 
		{
			toLayer.moveLayerToCenter();
		} 
		else 
		{
			// The covered popup moves to the bottom so it can return to center when this one is
			// popped.
			GamePopUpBase layer = (GamePopUpBase)m_ArrayList[m_ArrayList.Count - 1];
			
			layer.moveLayerToBottom();
			toLayer.moveLayerToCenter();
		}
		
		m_ArrayList.Add(toLayer);
		
		setShadeEnable (true);
	}
	
	public void popLayer()
	{
		if (m_ArrayList.Count == 0)
		{
			return;
		}

		// With one popup left the stack empties, so the buttons come back; with more, the top
		// slides right and the one beneath returns to center.
		if(m_ArrayList.Count==1)
		{
			GamePopUpBase layer = (GamePopUpBase)m_ArrayList[m_ArrayList.Count - 1];
			layer.moveLayerToUpper();

			GameTools.setButtonsEnable (GameLayer.instance.gameObject, true);

		}//>1 的情况可能在replay时发生，可以复合弹窗
		else
		{
            GamePopUpBase layer = (GamePopUpBase)m_ArrayList[m_ArrayList.Count - 1];
            layer.moveLayerToRight();
            GamePopUpBase toLayer = (GamePopUpBase)m_ArrayList[m_ArrayList.Count - 2];
            toLayer.moveLayerToCenter();

        }
		
		m_ArrayList.RemoveAt(m_ArrayList.Count - 1);

		// The shade fades out after every pop, including when a lower popup returns to center.
		setShadeEnable (false);
	}

	/// <summary>
	/// Mutes game sound once loading finishes; callback_ReadyFoPlay restores it from the saved
	/// setting.
	/// </summary>
	public static void callback_LoadFinish()
	{
		// reset music volume
		GameConfig.GameSoundOpen = false;
	}
	
	public static void callback_ReadyFoPlay()
	{
		//hook用
		if (instance == null) 
		{
			return;
		}
		
        GameStateManager.instance.gameState = GameStateManager.GameState.WaitToStart;
        Player.Instance().GameStart();
		SoundControl.instance.PlaySound(SoundEnum.Engine);
		
		// recover background music sound
		GameConfig.GameSoundOpen = GameSave.instance.sound;
	}
	
	public static void callback_StartGame()
	{
		//hook用

		if (instance == null) 
		{
			return;
		}

        GameStateManager.instance.gameState = GameStateManager.GameState.Playing;
		GameConfig.PlayerState = PlayerState.Play;
	}
	
	public static void callback_PauseResume()
	{
		if (instance == null) 
		{
			return;
		}
        GameStateManager.instance.gameState = GameStateManager.GameState.WaitToResume;
	}
	
	public static void callback_Defeat()
	{
		// When the time scale is exactly 0.2, the view switches to rear and normal speed and sound
		// return; this runs before the other checks, so it happens even when the defeat is then
		// ignored.
		if (Time.timeScale == 0.2f)
		{
			//survival mode defeat and change to rear view
			Player.Instance().ChangeView(ViewState.REAR);
            Time.timeScale = 1f;
			GameConfig.GameSoundOpen = GameSave.instance.sound;
        }

		if (instance == null) 
		{
			return;
		}
		
		// Defeat is handled only while Playing and never in Baby mode; switching to Crash below
		// makes a repeated call return here.
		if (GameStateManager.instance.gameState != GameStateManager.GameState.Playing) 
		{
			return;
		}
				
		if (GameConfig.GameMode == GameMode.Baby)
        {
            return;
		}

		AdsMogoInsert.instance.openInsert ();

		Debug.Log("游戏失败~~~！！");

		SoundControl.instance.PlaySound (SoundEnum.GameOver);
        Handheld.Vibrate();
		GameConfig.PlayerState = PlayerState.Pause;
        Player.Instance().GamePause();

		// switch
        GameStateManager.instance.gameState = GameStateManager.GameState.Crash;

		instance.pushLayer(GameFinishLayer.instance);
		
		// Div replay
		Player.Instance ().LaunchReplay ();
	}
	
	public static void callback_Crash()
	{
        if (Time.timeScale == 0.2f)
        {
			//survival mode crash and change to rear view
			Player.Instance().ChangeView(ViewState.REAR);
            Time.timeScale = 1f;
			GameConfig.GameSoundOpen = GameSave.instance.sound;
        }

		if (instance == null) 
		{
			return;
		}
	
		if (GameStateManager.instance.gameState != GameStateManager.GameState.Playing) 
		{
			return;
		}
        // A crash is also ignored while protection is active, such as the one started by
        // GameRePlayLayer.OnResume.
        if (GameLayer.instance.m_LayerProtection.IsInProtection)
        {
            return;
        }
        if (GameConfig.GameMode == GameMode.Baby)
        {
            return;
        }

        AdsMogoInsert.instance.openInsert();
        // Makes the replay popup start again from the last recorded frame when it opens.
        GameRePlayLayer.instance.Reset = true;

        // Kids and Fun modes, or the saved rewind setting, get the replay popup for scrubbing
        // back; otherwise the crash popup is shown. Both branches pause, vibrate, switch to Crash
        // and launch the replay.
        if (GameConfig.GameMode == GameMode.Kids || GameConfig.GameMode == GameMode.Fun || GameSave.instance.rewindTime )
        {
			//带时光倒流
            SoundControl.instance.PlaySound(SoundEnum.Crash);
            GameConfig.PlayerState = PlayerState.Pause;
            Handheld.Vibrate();
            Player.Instance().GamePause();
            instance.pushLayer(GameRePlayLayer.instance);
            GameStateManager.instance.gameState = GameStateManager.GameState.Crash;
			Player.Instance().LaunchReplay();
		}
		else
		{
			// 不带时光倒流
            SoundControl.instance.PlaySound(SoundEnum.Crash);
            GameConfig.PlayerState = PlayerState.Pause;
            Handheld.Vibrate();
            Player.Instance().GamePause();
            instance.pushLayer(GameCrashLayer.instance);
            GameStateManager.instance.gameState = GameStateManager.GameState.Crash;
			Player.Instance().LaunchReplay();
		}
	}
    
	public static void callback_LevelUp()
	{
		if (instance == null) 
		{
			return;
		}
		
		if (GameStateManager.instance.gameState != GameStateManager.GameState.Playing) 
		{
			return;
		}

        GameConfig.PlayerState = PlayerState.Pause;

		Player.Instance().GameLevelUp();
        
		GameLayer.instance.m_LayerProtection.m_SpriteRound.enabled = false;
		
		// switch
		GameStateManager.instance.gameState = GameStateManager.GameState.LevelUp;

        // Stores the level as passed together with the countdown layer's time, then refreshes the
        // level list.
        GameSave.instance.setLevelPass(GameConfig.GameMode, GameConfig.CarMode, GameConfig.Level, GameLayer.instance.m_GameLayerCountDown.Time);

		GameLevelLayer.instance.updateAllLevels ();
	}

	public static void setParkingPer(int per)
	{
		if (instance == null) 
		{
			return;
		}
	
		// Outside Playing the parking indicator is reset to 0 instead of showing per.
		if (GameStateManager.instance.gameState != GameStateManager.GameState.Playing) 
		{
			if (GameLayer.instance != null) 
			{
				GameLayer.instance.m_GameLayerParking.setValue(0);
			}
			return;
		}

		if (GameLayer.instance != null) 
		{
			GameLayer.instance.m_GameLayerParking.setValue(per);
		}
	}
}
