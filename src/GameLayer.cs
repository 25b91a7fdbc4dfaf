using UnityEngine;

/// <summary>
/// The in-game HUD: timer, protection, mirror buttons, parking bar, pause and view buttons, and
/// the 3-2-1 countdowns before play starts and before it resumes after a pause.
/// </summary>
public class GameLayer : MonoBehaviour {

	//countdown length in seconds (one second per number)
	private const int COUNTDOWN = 3;

	public GameLayerCountDown m_GameLayerCountDown;
	public GameLayerProtection m_LayerProtection;
	public GameLayerMirror m_GameLayerMirror;
	public GameLayerParking m_GameLayerParking;
	//pause
	public UIButton m_ButtonPause;
	//next camera view
	public UIButton m_ButtonView;
	//3, 2, 1
	public UILabel m_LabelCountDown;

	private static GameLayer _instance;
	public static GameLayer instance{
		get{return _instance;}
	}

	//the ready countdown begins on the first Update
	private bool m_ReadyWaiting;
	//a countdown is running
	private bool m_Counting;
	//it is the countdown after a pause
	private bool m_Resume;
	//seconds since the countdown began
	private float m_CountTime;

	void Awake(){
		_instance = this;
		UIEventListener.Get(m_ButtonPause.gameObject).onClick = OnPause;
		UIEventListener.Get(m_ButtonView.gameObject).onClick = OnView;
		m_LabelCountDown.gameObject.SetActive(false);
	}

	void Start(){
		Player.Instance().LoadCameraRotation();
		// Begun on the first Update, not here: Player.Start clears the input and mutes the sound,
		// and it may run after this Start.
		m_ReadyWaiting = true;
		setPauseButtonEnable(false);
	}

	void Update(){
		if(m_ReadyWaiting){
			m_ReadyWaiting = false;
			GameUIManager.callback_ReadyFoPlay();
			beginCountdown(false);
			return;
		}
		if(!m_Counting){
			return;
		}
		m_CountTime += Time.deltaTime;
		if(m_CountTime < COUNTDOWN){
			// 3 in the first second, 2 in the next, then 1.
			m_LabelCountDown.text = (COUNTDOWN - (int)m_CountTime).ToString();
			return;
		}
		endCountdown();
	}

	private void beginCountdown(bool resume){
		m_Resume = resume;
		m_Counting = true;
		m_CountTime = 0f;
		m_LabelCountDown.text = COUNTDOWN.ToString();
		m_LabelCountDown.gameObject.SetActive(true);
		// No pause while counting down.
		setPauseButtonEnable(false);
	}

	private void endCountdown(){
		m_Counting = false;
		m_LabelCountDown.gameObject.SetActive(false);
		GameUIManager.callback_StartGame();
		if(m_Resume){
			Player.Instance().GameContinue();
		}
		setPauseButtonEnable(true);
	}

	//after the pause pop-up has gone: count down again, then play on
	public void startResumeCountdown(){
		// Over the replay pop-up (state Crash) nothing more: that pop-up comes back by itself.
		if(GameStateManager.instance.gameState != GameStateManager.GameState.Pause){
			return;
		}
		GameUIManager.callback_PauseResume();
		beginCountdown(true);
	}

	public void setPauseButtonEnable(bool enable){
		m_ButtonPause.isEnabled = enable;
	}

	private void OnPause(GameObject obj){
		if(GameStateManager.instance.gameState == GameStateManager.GameState.Playing){
			GameStateManager.instance.gameState = GameStateManager.GameState.Pause;
			GameConfig.PlayerState = PlayerState.Pause;
			Player.Instance().GamePause();
		}
		GameUIManager.instance.pushLayer(PauseLayer.instance);
	}

	//LEFT, RIGHT, FORWARD, REAR, TOP, CARIN, then LEFT again; FREE is skipped
	private void OnView(GameObject obj){
		GameStateManager.GameState state = GameStateManager.instance.gameState;
		// After level up or a crash the car is a replay model, which has no inside view.
		if(state == GameStateManager.GameState.LevelUp || state == GameStateManager.GameState.Crash){
			return;
		}
		int next = (int)Player.Instance().getFollowCameraViewState() + 1;
		if(next >= (int)ViewState.FREE){
			next = (int)ViewState.LEFT;
		}
		Player.Instance().ChangeView((ViewState)next);
	}
}
