/*
 * A level-select button that shows one level's locked, unlocked or passed state from saved data.
 * When clicked, it either opens the unlock layer or loads that level's scene. init stores the
 * zero-based index. updateLevelButton re-reads GameSave for the current game and car mode, so it
 * can be called again after an unlock to refresh the display.
 */
using UnityEngine;

//关卡按钮
public class GameLevelButton : MonoBehaviour {

	private const string LOCK = "LockBG";
	private const string UNLOCK = "UnLockBG";
	//关卡
	public UISprite m_SpriteNum;
	//锁定图片
	public UISprite m_SpriteLock;
	public UISprite m_SpriteFree;
	//关卡按钮
	public UIButton m_Button;
	//时间
	public UILabel m_LabelTime;
	//分数
	public UILabel m_LabelScore;
	//星星
	public UISprite[] m_Stars;
	//索引
	private int m_Index;
	
	//初始化
	public void init(int level){
		//名称
		m_Index = level;
		// The number sprite is named by the one-based level, so index 0 shows sprite "1".
		m_SpriteNum.spriteName = (m_Index+1)+"";
		//更新状态
		this.updateLevelButton();
	}

	//重新获取状态
	public void updateLevelButton(){
		GameSave.LevelData level = GameSave.instance.getLevelData(GameConfig.GameMode,GameConfig.CarMode,m_Index);
		//锁关
		if(level.nLevelState == GameSave.LevelState.Lock){
			m_Button.isEnabled = true;
			m_SpriteNum.enabled = true;
			m_SpriteLock.enabled = true;
			m_SpriteFree.enabled = true;
			for(int n=0;n<m_Stars.Length;n++){
				m_Stars[n].enabled = false;
			}
			m_Button.normalSprite = LOCK;
			m_LabelScore.enabled = false;
			m_LabelTime.enabled = false;
		}else{//解锁
			m_Button.normalSprite = UNLOCK;
			m_Button.isEnabled = true;
			m_SpriteNum.enabled = true;
			m_SpriteLock.enabled = false;
			m_SpriteFree.enabled = false;
			if(level.nLevelState == GameSave.LevelState.Pass){//解锁过 星星 分数 时间
				m_LabelScore.enabled = true;
				m_LabelTime.enabled = true;
				m_LabelTime.text = GameTools.timeToString(level.nUsedTime);
				m_LabelScore.text = GameTools.scoreToString(level.nScore);
				for(int n=0;n<m_Stars.Length;n++){
					// Stars are lit from the left up to nStar. With three stars and nStar 2, the
					// first two are lit.
					if(n < level.nStar){
						m_Stars[n].enabled = true;
					}else{
						m_Stars[n].enabled = false;
					}
				}
			}else{//解锁未通过
				m_LabelScore.enabled = false;
				m_LabelTime.enabled = false;
				for(int n=0;n<m_Stars.Length;n++){
					m_Stars[n].enabled = false;
				}
			}
		}
	}

	//点击
	void OnClick(){
		GameSave.LevelData level = GameSave.instance.getLevelData(GameConfig.GameMode,GameConfig.CarMode,m_Index);
		if(level.nLevelState == GameSave.LevelState.Lock){
			//解锁
			GameUnLockLayer.instance.unLockLevel = m_Index;
			GameUIManager.instance.pushLayer(GameUnLockLayer.instance);
		}else{
			// Before leaving, the current level is reported as finished if the game is in LevelUp
			// state, and as failed otherwise.
			if(GameStateManager.instance.gameState == GameStateManager.GameState.LevelUp){
				UMengMobclick.instance.GameAnalytics_FinishLevel(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level);
			}else{
				UMengMobclick.instance.GameAnalytics_FailLevel(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level);
			}
			//设置level
			GameConfig.Level = m_Index;
			string str = SceneName.LevelName(GameConfig.CarMode,m_Index);
			Debug.Log("str = "+str);
			//跳转场景
			GameTools.LoadLevel(str);
		}

	}

	private void OnFree(GameObject obj){
	}
}
