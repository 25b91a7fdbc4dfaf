/*
 * Shows one level's tile in the level list and starts or unlocks that level when clicked. init
 * stores the zero-based index and shows index+1, then updateLevelButton reads the saved record for
 * the current game and car mode. It picks one of three looks: locked, passed with time, score and
 * stars, or open but not yet passed. OnClick and OnFree read or change that same saved record, so
 * the tile has to be refreshed after any unlock.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	private const string LOCK = "LockBG";
	private const string UNLOCK = "UnLockBG";
	
	public UISprite m_SpriteNum;
	public UISprite m_SpriteLock;
	public UISprite m_SpriteFree;
	public UIButton m_Button;
	public UILabel m_LabelScore;
	public UILabel m_LabelTime;
	public UISprite[] m_Stars;
	
	private int m_Index;
	
	public void init(int level){
		m_Index = level;
		m_SpriteNum.spriteName = (m_Index+1).ToString();
		
		updateLevelButton();
	}
	
	public void updateLevelButton(){
		GameSave.LevelData levelData = GameSave.instance.getLevelData(GameConfig.GameMode,GameConfig.CarMode,m_Index);
		// Locked tiles keep the button enabled so a click still reaches OnClick, which offers the
		// unlock popup.
		if(levelData.nLevelState == GameSave.LevelState.Lock){
			m_Button.isEnabled = true;
			m_SpriteNum.enabled = true;
			m_SpriteLock.enabled = true;
			m_SpriteFree.enabled = true;
			
			for(int i=0;i<m_Stars.Length;i++){
				m_Stars[i].enabled = false;
			}
			
			m_Button.normalSprite = LOCK;
			
			m_LabelScore.enabled = false;
			m_LabelTime.enabled = false;
			
		}else{
			m_Button.isEnabled = true;
			m_Button.normalSprite = UNLOCK;
			
			m_SpriteNum.enabled = true;
			m_SpriteLock.enabled = false;
			m_SpriteFree.enabled = false;
			
			if(levelData.nLevelState == GameSave.LevelState.Pass){
				
				m_LabelScore.enabled = true;
				m_LabelTime.enabled = true;
				m_LabelTime.text = GameTools.timeToString(levelData.nUsedTime);
				m_LabelScore.text = GameTools.scoreToString(levelData.nScore);
				
				// Lights the first nStar stars: with three stars and nStar 2, stars 0 and 1 show
				// and star 2 is hidden.
				for(int i=0;i<m_Stars.Length;i++){
					if(i < levelData.nStar){
						m_Stars[i].enabled = true;
					}else{
						m_Stars[i].enabled = false;
					}
				}
			}else{
				m_LabelScore.enabled = false;
				m_LabelTime.enabled = false;
				for(int i=0;i<m_Stars.Length;i++){
					m_Stars[i].enabled = false;
				}
			}
		}
	}
	
	void OnClick(){
		GameSave.LevelData levelData = GameSave.instance.getLevelData(GameConfig.GameMode,GameConfig.CarMode,m_Index);
		if(levelData.nLevelState == GameSave.LevelState.Lock){
			// The popup reads unLockLevel, so it is set before the popup opens.
			UnLockLayer.instance.unLockLevel = m_Index;
			MainUIManager.instance.showPopUp(UnLockLayer.instance);
		}else{
			string levelName = SceneName.LevelName(GameConfig.CarMode,m_Index);
			Debug.Log("str = "+levelName);
			// Records the chosen index in GameConfig before the level scene is loaded.
			GameConfig.Level = m_Index;
			GameTools.LoadLevel(levelName);
		}
	}
	
	void OnFree(GameObject obj){
		XQWarnning.instance.Warn("看视频解锁：" + m_Index + "成功");
		
		// Saves the unlock first, so the refresh below reads the new state.
		GameSave.instance.setLevelUnLock(GameConfig.GameMode,GameConfig.CarMode,m_Index);
		updateLevelButton();
	}
}
