/*
 * Shows the parking progress slider and triggers the level-up sequence once progress holds at or
 * above 0.7 for two seconds of play. setValue takes a value from 0 to 100, eases m_curPer toward
 * it, and schedules or cancels AdjustLevelUp. AdjustLevelUp sets isLevelUp, which freezes setValue
 * and Update. LevelUpAnimation then chains alpha tweens that call back into it until the blink
 * count runs out and the finish layer is pushed.
 */
using UnityEngine;

//显示停车进度
public class GameLayerParking :  MonoBehaviour {

	//升级进度
	private const float m_LevelUpPer = 0.7f;
	//停车进度条
	public UISlider m_SliderParking;
	//停车进度条样式
	public UISprite m_SliderParkingPre;
	//目标值
	private int m_TargetPer;
	//当前值
	private float m_curPer;
	//是否升级中
	private bool isLevelUp;
	//闪烁次数
	private int showCount = 6;

    void Awake() {
		//隐藏
		m_SliderParking.gameObject.SetActive(false);
		m_curPer = 0;
	}

	//设置停车进度
	public void setValue(int per){
		// While the level-up blink runs, incoming progress is ignored, so the bar keeps its value.
		if(isLevelUp){
			return;
		}
		if(per == 0){
			if(m_SliderParking.gameObject.activeSelf){
				m_SliderParking.gameObject.SetActive(false);
			}
			m_curPer = 0;
		}else{
			if(!m_SliderParking.gameObject.activeSelf){
				m_SliderParking.gameObject.SetActive(true);
			}
			//当前值叠加
			float value = (float)per/100;
			// Each call moves a tenth of the remaining gap. For a steady 80, the bar goes 0 → 0.08
			// → 0.152, so it fills gradually over repeated calls.
			m_curPer = Mathf.Lerp(m_curPer,value,0.1f);
			//调整滑动条
			m_SliderParking.value = m_curPer;
		}
		//游戏状态
		if(GameStateManager.instance.gameState == GameStateManager.GameState.Playing){
			if(m_curPer >= m_LevelUpPer){
				// The call is scheduled only if none is pending, so repeated calls above 0.7 don't
				// restart the two-second wait. A later drop below 0.7 cancels it.
				if(!this.IsInvoking("AdjustLevelUp")){
					this.Invoke("AdjustLevelUp",2f);
				}
			}else{
				if(this.IsInvoking("AdjustLevelUp")){
					this.CancelInvoke("AdjustLevelUp");
				}
			}
		}else{
			if(this.IsInvoking("AdjustLevelUp")){
				this.CancelInvoke("AdjustLevelUp");
			}
		}
	}

	//接近70%升级
	public void AdjustLevelUp(){
		if(GameStateManager.instance.gameState != GameStateManager.GameState.Playing){
			return;
		}
		//层级回调
		GameUIManager.callback_LevelUp();
		isLevelUp = true;
		showCount = 6;
		LevelUpAnimation();
		//声音
		SoundControl.instance.PlaySound(SoundEnum.LevelUp);
	}

	//停车进度条闪烁
	private void LevelUpAnimation(){
		if(showCount == 0){
			//打开完成UI界面
			GameUIManager.instance.pushLayer(GameFinishLayer.instance);
			//隐藏停车进度条
			m_SliderParking.gameObject.SetActive(false);
			return;
		}
		// showCount starts at 6. Even counts fade out and odd counts fade in, giving three blinks.
		// Each finished tween calls this method again, and at zero the finish layer opens.
		if(showCount%2 == 0){
			//隐藏
			TweenAlpha tweenA = TweenAlpha.Begin(m_SliderParkingPre.gameObject,0.2f,0);
			tweenA.eventReceiver = this.gameObject;
			tweenA.callWhenFinished = "LevelUpAnimation";
		}else{
			//显示
			TweenAlpha tweenA = TweenAlpha.Begin(m_SliderParkingPre.gameObject,0.2f,1);
			tweenA.eventReceiver = this.gameObject;
			tweenA.callWhenFinished = "LevelUpAnimation";
		}
		showCount--;
	}

    void Update() {
		if(isLevelUp){
			return;
		}
		// Hides the bar in any state other than Playing or LevelUp.
		if(GameStateManager.instance.gameState != GameStateManager.GameState.Playing && 
		   GameStateManager.instance.gameState != GameStateManager.GameState.LevelUp){
			if(m_SliderParking.gameObject.activeSelf){
				m_SliderParking.gameObject.SetActive(false);
			}
		}

	}

}
