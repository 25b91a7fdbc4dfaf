using UnityEngine;

/// <summary>
/// Pop-up at the end of a level. After LevelUp it shows this run's time, stars and score and the
/// best record, with next level, retry, menu, levels and shop; after a defeat a failed title with
/// retry, menu, levels and shop.
/// </summary>
public class GameFinishLayer : GamePopUpBase
{
	private const string TITLE_PASS = "Title_Pass";
	private const string TITLE_FAILED = "Title_Failed";
	//no record
	private const string NORECORD = "--";
	//index of the last level
	private const int LASTLEVEL = 9;

	public UISprite m_SpriteTitle;
	//results (hidden on a defeat)
	public GameObject m_ObjResult;
	public UILabel m_LabelTime;
	public UILabel m_LabelScore;
	public UISprite[] m_Stars;
	public UILabel m_LabelBestTime;
	public UILabel m_LabelBestScore;

	public UIButton m_ButtonNext;
	public UIButton m_ButtonRetry;
	public UIButton m_ButtonMenu;
	public UIButton m_ButtonLevels;
	public UIButton m_ButtonShop;

	private bool m_bPass;
	private bool m_bNewBest;
	private bool m_bSoundPlayed;

	private static GameFinishLayer _instance;

	public static GameFinishLayer instance
	{
		get { return _instance;}
	}

	private void Awake()
	{
		_instance = this;

		UIEventListener.Get(m_ButtonNext.gameObject).onClick = OnNext;
		UIEventListener.Get(m_ButtonRetry.gameObject).onClick = OnRetry;
		UIEventListener.Get(m_ButtonMenu.gameObject).onClick = OnMenu;
		UIEventListener.Get(m_ButtonLevels.gameObject).onClick = OnLevels;
		UIEventListener.Get(m_ButtonShop.gameObject).onClick = OnShop;
	}

	/// <summary>
	/// Runs again each time the pop-up comes back to the centre (after levels or shop close).
	/// </summary>
	public override void initLayer()
	{
		m_bPass = GameStateManager.instance.gameState == GameStateManager.GameState.LevelUp;

		m_SpriteTitle.spriteName = m_bPass ? TITLE_PASS : TITLE_FAILED;
		m_ObjResult.SetActive(m_bPass);
		m_ButtonNext.gameObject.SetActive(m_bPass && haveNextLevel());

		if (!m_bPass)
		{
			return;
		}

		//this run
		int time = GameLayer.instance.m_GameLayerCountDown.Time;
		int star = GameTools.getStarNumber(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level,time);
		// getScoreByTime divides by the time.
		int score = time > 0 ? GameTools.getScoreByTime(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level,time) : 0;

		m_LabelTime.text = GameTools.timeToString(time);
		m_LabelScore.text = GameTools.scoreToString(score);
		for (int n=0; n<m_Stars.Length; ++n)
		{
			m_Stars[n].enabled = n < star;
		}

		//the best record (this run was saved by callback_LevelUp)
		GameSave.LevelData best = GameSave.instance.getLevelData(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level);
		if (best.nLevelState == GameSave.LevelState.Pass)
		{
			m_LabelBestTime.text = GameTools.timeToString(best.nUsedTime);
			m_LabelBestScore.text = GameTools.scoreToString(best.nScore);
			m_bNewBest = best.nUsedTime == time;
		}
		else
		{
			m_LabelBestTime.text = NORECORD;
			m_LabelBestScore.text = NORECORD;
			m_bNewBest = false;
		}
	}

	// The next level must exist and be open (setLevelPass unlocks it).
	private bool haveNextLevel()
	{
		if (GameConfig.Level >= LASTLEVEL)
		{
			return false;
		}
		return GameSave.instance.getLevelData(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level+1).nLevelState != GameSave.LevelState.Lock;
	}

	private void OnNext(GameObject obj)
	{
		analyticsLeave();
		GameConfig.Level = GameConfig.Level + 1;
		GameTools.LoadLevel(SceneName.LevelName(GameConfig.CarMode,GameConfig.Level));
	}

	private void OnRetry(GameObject obj)
	{
		analyticsLeave();
		GameTools.LoadLevel(SceneName.LevelName(GameConfig.CarMode,GameConfig.Level));
	}

	private void OnMenu(GameObject obj)
	{
		analyticsLeave();
		GameTools.LoadLevel(SceneName.nMain);
	}

	private void OnLevels(GameObject obj)
	{
		GameUIManager.instance.pushLayer(GameLevelLayer.instance);
	}

	private void OnShop(GameObject obj)
	{
		GameUIManager.instance.pushLayer(GameUpgateLayer.instance);
	}

	// As GameLevelButton: leaving a passed level counts as finished, else as failed.
	private void analyticsLeave()
	{
		if (m_bPass)
		{
			UMengMobclick.instance.GameAnalytics_FinishLevel(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level);
		}
		else
		{
			UMengMobclick.instance.GameAnalytics_FailLevel(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level);
		}
	}

	public override void LayerToCenterFinish()
	{
		// Stars then score, once, when the results first come in.
		if (!m_bPass || m_bSoundPlayed)
		{
			return;
		}
		m_bSoundPlayed = true;
		SoundControl.instance.PlaySound(SoundEnum.Star);
		Invoke("playScoreSound", 0.5f);
	}

	private void playScoreSound()
	{
		SoundControl.instance.PlaySound(m_bNewBest ? SoundEnum.ScoreBest : SoundEnum.ScoreCur);
	}

	public override void LayerToUpperFinish()
	{
	}
}
