/*
 * Pause popup that wires its buttons in Awake and syncs them to saved settings in Start. Setting
 * buttons write GameSave, and control options also write PlayerControlConfig; each then refreshes
 * its sprite or toggle state through an update method. initLayer mutes game sound while paused.
 * OnContinue pops the layer and restores GameSoundOpen from the saved sound setting. When the
 * layer finishes moving up, LayerToUpperFinish starts the game's resume countdown. Retry and Menu
 * report the level as failed before loading a scene.
 */
using UnityEngine;

//暂停界面
public class PauseLayer : GamePopUpBase {

	//声音开启
	private const string SOUNDON="SoundOn";
	//声音关闭
	private const string SOUNDOFF="SoundOff";
	//低配
	private const string QUALITY_MIN="Quality_Min";
	//高配
	private const string QUALITY_MAX="Quality_Max";
	//关闭
	public UIButton m_ButtonClose;
	//继续
	public UIButton m_ButtonContinue;
	//重新开始
	public UIButton m_ButtonRetry;
	//菜单
	public UIButton m_ButtonMenu;
	//关卡
	public UIButton m_ButtonLevels;
	//帮助
	public UIButton m_ButtonHelp;
	//广告
	public UIButton m_ButtonRemoveAds;
	//模式
	public ButtonControlMode m_ButtonButtons;
	/// <summary>
	/// The three mode buttons behave as a radio group through isOn, set in updateControlMode.
	/// </summary>
	public ButtonControlMode m_ButtonTilt;
	public ButtonControlMode m_ButtonWheel;
	//左按钮
	public ButtonControlDirection m_ButtonLeft;
	//右按钮
	public ButtonControlDirection m_ButtonRight;
	//声音按钮
	public UIButton m_ButtonSound;
	//质量按钮
	public UIButton m_ButtonQuality;

	//单例
	private static PauseLayer _instance;
	/// <summary>
	/// Set in Awake, so it is null until this layer has awoken.
	/// </summary>
	public static PauseLayer instance{
		get{
			return _instance;
		}
	}

	//初始化
	void Awake(){
		_instance = this;
		//关闭
		UIEventListener.Get(m_ButtonClose.gameObject).onClick = OnContinue;
		//继续
		UIEventListener.Get(m_ButtonContinue.gameObject).onClick = OnContinue;
		//重玩
		UIEventListener.Get(m_ButtonRetry.gameObject).onClick = OnRetry;
		//菜单
		UIEventListener.Get(m_ButtonMenu.gameObject).onClick = OnMenu;
		//关卡
		UIEventListener.Get(m_ButtonLevels.gameObject).onClick = OnLevels;
		//帮助
		UIEventListener.Get(m_ButtonHelp.gameObject).onClick = OnHelp;
		//广告：隐藏 点击
		UIEventListener.Get(m_ButtonRemoveAds.gameObject).onClick = OnRemoveAd;
		//左右控制
		UIEventListener.Get(m_ButtonLeft.gameObject).onClick = OnLeftOrRight;
		// Left and right share one handler, which tells them apart by comparing the clicked
		// object.
		UIEventListener.Get(m_ButtonRight.gameObject).onClick = OnLeftOrRight;	
		//控制模式
		UIEventListener.Get(m_ButtonButtons.gameObject).onClick = OnControlMode;
		UIEventListener.Get(m_ButtonTilt.gameObject).onClick = OnControlMode;
		UIEventListener.Get(m_ButtonWheel.gameObject).onClick = OnControlMode;
		//声音
		UIEventListener.Get(m_ButtonSound.gameObject).onClick = OnSound;
		//质量
		UIEventListener.Get(m_ButtonQuality.gameObject).onClick = OnQuality;
	}
	
	/// <summary>
	/// Syncs every setting button with the saved values when the layer first starts.
	/// </summary>
	void Start () {
		updateSound();
		updateLefrOrRight();
		updateControlMode();
		updateQuality();
	}

	void Update () {
	}

	//可以使用
	public override void initLayer(){
		//关闭声音
		GameConfig.GameSoundOpen = false;
		//是否开启广告
		if(GameSave.instance.removeAds){
			// initLayer only hides the remove-ads button; nothing here shows it again.
			m_ButtonRemoveAds.gameObject.SetActive(false);
		}
	}

	//点击关闭 || 继续
	private void OnContinue(GameObject obj){
		//移除搭载GameLayer上的PauseLayer.cs
		GameUIManager.instance.popLayer();
		//继续游戏对应声音
		GameConfig.GameSoundOpen = GameSave.instance.sound;
	}

	/// <summary>
	/// Reloads the current level's scene from the current car mode and level index.
	/// </summary>
	private void OnRetry(GameObject obj){
		//重新玩此关之前调用统计
		UMengMobclick.instance.GameAnalytics_FailLevel(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level);
		//重新开始当前模式关卡
		GameTools.LoadLevel(SceneName.LevelName(GameConfig.CarMode,GameConfig.Level));
	}

	private void OnMenu(GameObject obj){
		UMengMobclick.instance.GameAnalytics_FailLevel(GameConfig.GameMode,GameConfig.CarMode,GameConfig.Level);
		//菜单
		GameTools.LoadLevel(SceneName.nMain);
	}

	private void OnLevels(GameObject obj){
		GameUIManager.instance.pushLayer(GameLevelLayer.instance);
	}

	private void OnHelp(GameObject obj){
		GameUIManager.instance.pushLayer(GameHelpLayer.instance);
	}

	//购买去广告
	private void OnRemoveAd(GameObject obj){
		// Starts the remove-ads purchase through the pay manager.
		PayManager.instance.OnPay(PayManager.PayType.RemoveAds);
	}

	//点击声音控制
	private void OnSound(GameObject obj){
		// Only the saved setting flips here. GameSoundOpen stays off until OnContinue applies the
		// saved value.
		GameSave.instance.sound = !GameSave.instance.sound;
		updateSound();
	}

	//点击质量控制
	private void OnQuality(GameObject obj){
		//加载质量
		if(GameSave.instance.quality == GameSave.Quality.High){
			// Any quality other than High switches to High, so the button toggles between the two.
			GameSave.instance.quality = GameSave.Quality.Low;
		}else{
			GameSave.instance.quality = GameSave.Quality.High;
		}
		updateQuality();
	}

	//质量
	private void updateQuality(){
		if(GameSave.instance.quality == GameSave.Quality.High){
			m_ButtonQuality.normalSprite = "Quality_Max_CN";
		}else{
			m_ButtonQuality.normalSprite = "Quality_Min_CN";
		}
		// The light is found by name. If it or its Light component is missing, the shadow settings
		// are skipped, but the button sprite is still updated.
		GameObject obj = GameObject.Find("Directional light");
		if(obj == null){
			return;
		}
		Light light = obj.GetComponent<Light>();
		if(light == null){
			return;
		}
		if(GameSave.instance.quality == GameSave.Quality.High){
			//保留阴影
			light.shadows = LightShadows.Soft;
			light.shadowStrength = 0.9f;
			//阴影偏移
			if(GameConfig.CarMode == CarMode.SmallCar && GameConfig.Level == 7){
				light.shadowBias = 0.35f;
				light.shadowNormalBias = 0;
			}else{
				light.shadowBias = 0.2f;
				light.shadowNormalBias = 0;
			}
		}else{
			//删除阴影
			light.shadows = LightShadows.None;
		}
	}

	//声音
	private void updateSound(){
		if(GameSave.instance.sound){
			m_ButtonSound.normalSprite = SOUNDON;
		}else{
			m_ButtonSound.normalSprite = SOUNDOFF;
		}
	}

	//左右点击选择
	private void OnLeftOrRight(GameObject obj){
		// A click from any other object leaves the saved direction unchanged but still refreshes
		// the buttons.
		if(m_ButtonLeft.gameObject.Equals(obj)){
			GameSave.instance.controlDirection = PlayerControlDirection.LEFT;
			PlayerControlConfig.playerControlDirection = PlayerControlDirection.LEFT;
		}else if(m_ButtonRight.gameObject.Equals(obj)){
			GameSave.instance.controlDirection = PlayerControlDirection.RIGHT;
			PlayerControlConfig.playerControlDirection = PlayerControlDirection.RIGHT;
		}
		updateLefrOrRight();
	}

	//加载控制方向
	private void updateLefrOrRight(){
		// The button matching the saved direction is marked on, which disables it; if neither
		// matches, both are off.
		m_ButtonLeft.isOn = GameSave.instance.controlDirection == PlayerControlDirection.LEFT;
		m_ButtonRight.isOn = GameSave.instance.controlDirection == PlayerControlDirection.RIGHT;
	}

	//控制模式
	private void OnControlMode(GameObject obj){
		// Each branch writes both the saved mode and the live PlayerControlConfig, so the change
		// applies at once and persists.
		if(m_ButtonButtons.gameObject.Equals(obj)){
			GameSave.instance.controlMode = PlayerControlMode.BUTTONS;
			PlayerControlConfig.playerControlMode = PlayerControlMode.BUTTONS;
		}else if(m_ButtonTilt.gameObject.Equals(obj)){
			GameSave.instance.controlMode = PlayerControlMode.TILT;
			PlayerControlConfig.playerControlMode = PlayerControlMode.TILT;
		}else  if(m_ButtonWheel.gameObject.Equals(obj)){
			GameSave.instance.controlMode = PlayerControlMode.WHEEL;
			PlayerControlConfig.playerControlMode = PlayerControlMode.WHEEL;
		}
		updateControlMode();
	}

	//加载控制方式
	private void updateControlMode(){
		// Only the button matching the saved mode is on and disabled; the others stay clickable.
		m_ButtonButtons.isOn = GameSave.instance.controlMode == PlayerControlMode.BUTTONS;
		m_ButtonTilt.isOn = GameSave.instance.controlMode == PlayerControlMode.TILT;
		m_ButtonWheel.isOn = GameSave.instance.controlMode == PlayerControlMode.WHEEL;
	}

	//移动到中间
	public override void LayerToCenterFinish(){
		//不做操作
	}

	//移动到下层
	public override void LayerToUpperFinish(){
		//GameLayer倒数复位
		GameLayer.instance.startResumeCountdown();
	}
}
