using UnityEngine;

//显示玩家保护罩
public class GameLayerProtection : MonoBehaviour {

	//保护时长（秒）
	private const float TIMECOUNT = 5f;
	//保护罩图片
	public UISprite m_SpriteRound;
	//保护罩状态
	private bool m_isInProtection;
	//当前时间
	private float m_curTime;

	//保护罩状态
	public bool IsInProtection{
		get{
			return m_isInProtection;
		}
		set{
			m_isInProtection = value;
		}
	}

	// Use this for initialization
	void Awake () {
		//隐藏图片
		this.gameObject.SetActive(false);
	}

	//开启保护罩
	public void startProtection(){
		//显示图片
		this.gameObject.SetActive(true);
		//重置fillAmount
		m_SpriteRound.fillAmount = 1f;
		//重置当前时间
		m_curTime = 0f;
		//设置状态
		m_isInProtection = true;
	}

	// Update is called once per frame
	void Update () {
		//检查游戏状态
		if(GameStateManager.instance.gameState == GameStateManager.GameState.Playing){
			//增加时间
			m_curTime += Time.deltaTime;
			//判断时间秒
			if(m_curTime >= TIMECOUNT){
				// Clamped so fillAmount ends at exactly 0 rather than going negative.
				m_curTime = TIMECOUNT;
				this.gameObject.SetActive(false);
				//关闭保护罩
				m_isInProtection = false;
			}
			//ui显示
			m_SpriteRound.fillAmount = 1f-(m_curTime/TIMECOUNT);

		}
	}
}
