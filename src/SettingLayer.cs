/*
 * Shows and changes the saved settings from the menu pop-up. Awake wires each button's click to a
 * handler. Each handler flips or sets one GameSave value and then calls the matching update
 * method. That method redraws the button group from GameSave rather than from the click, so the
 * buttons show what is saved. initLayer runs all four updates so the pop-up matches the save each
 * time it opens.
 */
using UnityEngine;

/// <summary>
/// Menu settings pop-up: sound, control direction, control mode and quality, kept in GameSave.
/// </summary>
public class SettingLayer : MainPopUpBase {
	
	/// <summary>
	/// Sprite names that updateSound and updateQuality give to the buttons' normalSprite.
	/// </summary>
	private const string SOUNDON="SoundOn";
	private const string SOUNDOFF="SoundOff";
	private const string QUALITY_MIN="Quality_Min_CN";
	private const string QUALITY_MAX="Quality_Max_CN";
	
	public UIButton m_ButtonClose;
	public UIButton m_ButtonSound;
	public UIButton m_ButtonQuality;
	public ButtonControlDirection m_ButtonLeft;
	public ButtonControlDirection m_ButtonRight;
	public ButtonControlMode m_ButtonButtons;
	public ButtonControlMode m_ButtonTilt;
	public ButtonControlMode m_ButtonWheel;
	
	private static SettingLayer _instance;
	
	/// <summary>
	/// Set by the latest Awake; null until a SettingLayer has woken.
	/// </summary>
	public static SettingLayer instance{
		get{return _instance;}
	}
	
	void Awake(){
		_instance = this;
		
		UIEventListener.Get(m_ButtonClose.gameObject).onClick = OnClose;
		UIEventListener.Get(m_ButtonSound.gameObject).onClick = OnSound;
		UIEventListener.Get(m_ButtonQuality.gameObject).onClick = OnQuality;
		// Left and right share one handler, as do the three mode buttons; each handler tells them
		// apart by the clicked GameObject.
		UIEventListener.Get(m_ButtonLeft.gameObject).onClick = OnLeftOrRight;
		UIEventListener.Get(m_ButtonRight.gameObject).onClick = OnLeftOrRight;
		UIEventListener.Get(m_ButtonButtons.gameObject).onClick = OnControlMode;
		UIEventListener.Get(m_ButtonTilt.gameObject).onClick = OnControlMode;
		UIEventListener.Get(m_ButtonWheel.gameObject).onClick = OnControlMode;
	}
	
	public override void initLayer()
	{
		updateSound();
		updateLeftOrRight();
		updateControlMode();
		updateQuality();
	}
	
	private void OnClose(GameObject obj){
		MainUIManager.instance.hidePopUp(this);
	}
	
	private void OnSound(GameObject obj){
		GameSave.instance.sound = !GameSave.instance.sound;
		// Called after the flag flips, so updateMusic sees the new sound value.
		MusicControl.instance.updateMusic(MusicEnum.Menu);
		updateSound();
	}
	
	// In the menu quality only changes the saved value and the button.
	private void OnQuality(GameObject obj){
		if(GameSave.instance.quality == GameSave.Quality.High){
			GameSave.instance.quality = GameSave.Quality.Low;
		}else{
			GameSave.instance.quality = GameSave.Quality.High;
		}
		updateQuality();
	}
	
	private void OnLeftOrRight(GameObject obj){
		// A click from any other object changes nothing but still redraws the buttons.
		if(m_ButtonLeft.gameObject.Equals(obj)){
			GameSave.instance.controlDirection = PlayerControlDirection.LEFT;
		}else if(m_ButtonRight.gameObject.Equals(obj)){
			GameSave.instance.controlDirection = PlayerControlDirection.RIGHT;
		}
		updateLeftOrRight();
	}
	
	private void OnControlMode(GameObject obj){
		if(m_ButtonButtons.gameObject.Equals(obj)){
			GameSave.instance.controlMode = PlayerControlMode.BUTTONS;
		}else if(m_ButtonTilt.gameObject.Equals(obj)){
			GameSave.instance.controlMode = PlayerControlMode.TILT;
		}else if(m_ButtonWheel.gameObject.Equals(obj)){
			GameSave.instance.controlMode = PlayerControlMode.WHEEL;
		}
		updateControlMode();
	}
	
	private void updateSound(){
		m_ButtonSound.normalSprite = GameSave.instance.sound ? SOUNDON : SOUNDOFF;
	}
	
	private void updateQuality(){
		m_ButtonQuality.normalSprite = GameSave.instance.quality == GameSave.Quality.High ? QUALITY_MAX : QUALITY_MIN;
	}
	
	// The chosen button is "on": disabled, with its on-sprite shown.
	private void updateLeftOrRight(){
		m_ButtonLeft.isOn = GameSave.instance.controlDirection == PlayerControlDirection.LEFT;
		m_ButtonRight.isOn = GameSave.instance.controlDirection == PlayerControlDirection.RIGHT;
	}
	
	/// <summary>
	/// As with direction, a saved mode other than these three leaves all three buttons off.
	/// </summary>
	private void updateControlMode(){
		m_ButtonButtons.isOn = GameSave.instance.controlMode == PlayerControlMode.BUTTONS;
		m_ButtonTilt.isOn = GameSave.instance.controlMode == PlayerControlMode.TILT;
		m_ButtonWheel.isOn = GameSave.instance.controlMode == PlayerControlMode.WHEEL;
	}
}
