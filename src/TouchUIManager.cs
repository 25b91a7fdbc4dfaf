using UnityEngine;

/// <summary>
/// The touch controls: a set of controls per control mode, of which only the chosen one shows, on
/// the chosen side. Holding a control feeds PlayerControlConfig.playerInput; letting go clears it.
/// </summary>
public class TouchUIManager : MonoBehaviour {

	//how far from the middle the shown set stands (left of it negative, right positive)
	public float m_SideX = 600f;

	//buttons: gas, brake, steer left, steer right
	public GameObject m_ControlButtons;
	public UIButton m_ButtonsGas;
	public UIButton m_ButtonsBrake;
	public UIButton m_ButtonsLeft;
	public UIButton m_ButtonsRight;

	//tilt: gas and brake; the device's tilt steers
	public GameObject m_ControlTilt;
	public UIButton m_TiltGas;
	public UIButton m_TiltBrake;

	//wheel: the wheel's left and right, gas and brake
	public GameObject m_ControlWheel;
	public UIButton m_WheelLeft;
	public UIButton m_WheelRight;
	public UIButton m_WheelGas;
	public UIButton m_WheelBrake;

	private bool m_Activated = true;
	private bool m_SteerLeft;
	private bool m_SteerRight;

	//the settings the controls show now
	private PlayerControlMode m_Mode;
	private PlayerControlDirection m_Direction;

	void Awake(){
		UIEventListener.Get(m_ButtonsGas.gameObject).onPress = OnGas;
		UIEventListener.Get(m_ButtonsBrake.gameObject).onPress = OnBrake;
		UIEventListener.Get(m_ButtonsLeft.gameObject).onPress = OnLeft;
		UIEventListener.Get(m_ButtonsRight.gameObject).onPress = OnRight;

		UIEventListener.Get(m_TiltGas.gameObject).onPress = OnGas;
		UIEventListener.Get(m_TiltBrake.gameObject).onPress = OnBrake;

		UIEventListener.Get(m_WheelLeft.gameObject).onPress = OnLeft;
		UIEventListener.Get(m_WheelRight.gameObject).onPress = OnRight;
		UIEventListener.Get(m_WheelGas.gameObject).onPress = OnGas;
		UIEventListener.Get(m_WheelBrake.gameObject).onPress = OnBrake;

		updateControls();
	}

	void Update(){
		// The settings may be changed in the pause pop-up.
		if(m_Mode != PlayerControlConfig.playerControlMode || m_Direction != PlayerControlConfig.playerControlDirection){
			updateControls();
		}
		if(m_Activated && m_Mode == PlayerControlMode.TILT){
			PlayerControlConfig.playerInput.SteerInput = Mathf.Clamp(Input.acceleration.x, -1f, 1f);
		}
	}

	//shows (and enables) the controls, or hides them
	public void SetControlsActivated(bool activated){
		m_Activated = activated;
		updateControls();
	}

	//no gas, no brake, no steering
	public void ResetControlValue(){
		m_SteerLeft = false;
		m_SteerRight = false;
		PlayerControlConfig.playerInput.ThrottleInput = 0f;
		PlayerControlConfig.playerInput.BrakeInput = 0f;
		PlayerControlConfig.playerInput.SteerInput = 0f;
	}

	private void updateControls(){
		m_Mode = PlayerControlConfig.playerControlMode;
		m_Direction = PlayerControlConfig.playerControlDirection;

		m_ControlButtons.SetActive(m_Activated && m_Mode == PlayerControlMode.BUTTONS);
		m_ControlTilt.SetActive(m_Activated && m_Mode == PlayerControlMode.TILT);
		m_ControlWheel.SetActive(m_Activated && m_Mode == PlayerControlMode.WHEEL);

		GameObject shown = m_ControlButtons;
		if(m_Mode == PlayerControlMode.TILT){
			shown = m_ControlTilt;
		}else if(m_Mode == PlayerControlMode.WHEEL){
			shown = m_ControlWheel;
		}
		Vector3 position = shown.transform.localPosition;
		position.x = m_Direction == PlayerControlDirection.LEFT ? -m_SideX : m_SideX;
		shown.transform.localPosition = position;

		// A hidden control gets no release, so nothing stays held.
		ResetControlValue();
	}

	private void OnGas(GameObject obj, bool pressed){
		PlayerControlConfig.playerInput.ThrottleInput = pressed ? 1f : 0f;
	}

	private void OnBrake(GameObject obj, bool pressed){
		PlayerControlConfig.playerInput.BrakeInput = pressed ? 1f : 0f;
	}

	private void OnLeft(GameObject obj, bool pressed){
		m_SteerLeft = pressed;
		updateSteer();
	}

	private void OnRight(GameObject obj, bool pressed){
		m_SteerRight = pressed;
		updateSteer();
	}

	//left -1, right +1, both or none 0
	private void updateSteer(){
		float steer = 0f;
		if(m_SteerLeft){
			steer -= 1f;
		}
		if(m_SteerRight){
			steer += 1f;
		}
		PlayerControlConfig.playerInput.SteerInput = steer;
	}
}
