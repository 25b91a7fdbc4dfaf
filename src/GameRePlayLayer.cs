/*
 * Lets the player scrub through a recorded replay after a crash and then resume play. Holding the
 * previous or next button sets m_Move, which Update turns into a target one frame away, while
 * dragging the slider thumb sets the target directly. updateFrame then walks the shown frame
 * toward the target, loading each frame in between from Player.
 */
using UnityEngine;
using System.Collections;

public class GameRePlayLayer : GamePopUpBase {

    /// <summary>
    /// Pixel width of the slider fill sprite when the replay is at its last frame.
    /// </summary>
    private const float SLIDERFULL = 480f;

	public UIButton m_ButtonPre;
	public UIButton m_ButtonNext;
	public UIButton m_ButtonResume;
	public UISlider m_Slider;
	public UISprite m_SliderThumb;
	public UISprite m_SliderFull;

	private int m_CountFrame;
	private int m_CurFrame;
	private int m_TargetFrame;

	private bool m_bReset = true;

	public bool Reset
	{
		get { return m_bReset;}
		set { m_bReset = value;}
	}

	private static GameRePlayLayer _instance;
	
	public static GameRePlayLayer instance
	{
		get { return _instance;}
	}

	/// <summary>
	/// -1 while the previous button is held, 1 while next is held, 0 otherwise.
	/// </summary>
	private int m_Move = 0;

	private void Awake()
	{
		_instance = this;

		UIEventListener.Get(m_ButtonPre.gameObject).onPress = OnPre;
		UIEventListener.Get(m_ButtonNext.gameObject).onPress = OnNext;
		UIEventListener.Get(m_ButtonResume.gameObject).onClick = OnResume;
		UIEventListener.Get(m_SliderThumb.gameObject).onPress = OnThumb;
	}

	private void Update()
    {
        if (m_Move == -1)
        {
            // The target sits one frame from the current one, never below 1 or above m_CountFrame.
            m_TargetFrame = m_CurFrame;
            --m_TargetFrame;

            if (m_TargetFrame <= 1)
            {
                m_TargetFrame = 1;
            }
        }
        else if (m_Move == 1)
        {
            m_TargetFrame = m_CurFrame;
            ++m_TargetFrame;

            if (m_TargetFrame >= m_CountFrame)
            {
                m_TargetFrame = m_CountFrame;
            }
        }

		updateFrame ();
    }

	private int stepMax = 10;
	private void updateFrame()
	{		
		// Frames moved this update are a tenth of the distance, clamped to 1..15, so a step never
		// overshoots: a gap of 100 moves 10, a gap of 7 moves 1, a gap of 400 moves 15.
		stepMax = (int)(Mathf.Abs (m_TargetFrame - m_CurFrame) / 10f);
		if (stepMax >= 15) 
		{
			stepMax = 15;
		}
		else if (stepMax <= 1) 
		{
			stepMax = 1;
		}

		if (m_CurFrame > m_TargetFrame) 
		{
            for (int i = stepMax; i > 0; --i)
            {
                --m_CurFrame;
                Player.Instance().LoadReplayInformation(Player.Instance().lostFrameInfo());
            }
		}
		else if (m_CurFrame < m_TargetFrame) 
		{
            for (int i = stepMax; i > 0; --i)
            {
                ++m_CurFrame;
                Player.Instance().LoadReplayInformation(Player.Instance().nextFrameInfo());
            }
		}

        // The slider is written only while a button is held; during a thumb drag the slider drives
        // m_TargetFrame instead.
        if (m_Move != 0)
        {
            m_Slider.value = (float)m_CurFrame / (float)m_CountFrame;
        }

        // Fill width follows progress, e.g. frame 150 of 300 gives 240 pixels, kept within 0..480.
        int width = (int)(((float)m_CurFrame) / ((float)m_CountFrame) * SLIDERFULL);
        width = Mathf.Max(0, width);
        width = Mathf.Min(480, width);
		m_SliderFull.width = width;
	}

	public void OnPre(GameObject obj, bool pressed)
    {
		Debug.Log ("OnPre");

		if (pressed) 
		{
            m_Move = -1;
		}
        else {
            m_Move = 0;
        }
	}
	
	public void OnNext(GameObject obj, bool pressed)
	{
		if (pressed) 
		{
            m_Move = 1;
		}
        else {
            m_Move = 0;
        }

		Debug.Log ("OnNext");
	}
	
	private void OnResume(GameObject obj)
	{
		SoundControl.instance.PlaySound(SoundEnum.ReLive);

		Player.Instance ().EndReplay ();

		// CLEAR QUEUE

        GameUIManager.instance.ArrayList.Clear();

        // The popup stack was cleared directly, so this layer moves itself away instead of using
        // popLayer; the buttons disabled by pushLayer are re-enabled below.
        moveLayerToBottom();

        GameStateManager.instance.gameState = GameStateManager.GameState.Playing;
        Player.Instance().GameContinue();
        Time.timeScale = 1f;

		GameConfig.PlayerState = PlayerState.Play;

		GameLayer.instance.m_LayerProtection.startProtection();

		GameTools.setButtonsEnable(GameLayer.instance.gameObject, true);
	}

	bool m_isThumbPressed = false;
	public void OnThumb(GameObject obj, bool pressed)
	{
		Debug.Log ("OnThumb pressed = " + pressed);
		m_isThumbPressed = pressed;
	}

	public void OnSlidercChange()
	{
		if(m_isThumbPressed)
		{
			// Truncates, e.g. 300 frames at value 0.5 gives 150.
			m_TargetFrame = (int)(m_CountFrame * m_Slider.value);
		}
	}

    public override void initLayer()
    {
		// Reset is false after the first call, so reopening keeps the last position until
		// callback_Crash sets it true again; a fresh start shows the final frame.
		if (m_bReset) 
		{
			m_Slider.value = 1;
            m_CountFrame = Player.Instance().Replay.CurrentTotalFrame();
            if (m_CountFrame <= 0)
            {
                Debug.LogError("m_CountFrame <= 0");
            }
			m_CurFrame = m_CountFrame;
			m_TargetFrame = m_CurFrame;
		}

        GameLayer.instance.setPauseButtonEnable(true);

        instance.Reset = false;
    }

	public override void LayerToCenterFinish()
	{
	}	
	
	public override void LayerToUpperFinish()
	{
	}	
}
