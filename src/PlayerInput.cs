using UnityEngine;

/// <summary>
/// What the controls ask of the car: the gear, throttle and brake (0 to 1) and steering (-1 left to 1 right).
/// </summary>
public class PlayerInput {

	private AutoMaticState m_TargetGear;
	private float m_ThrottleInput;
	private float m_BrakeInput;
	private float m_SteerInput;

	public PlayerInput(){
		Reset();
	}

	public AutoMaticState TargetGear{
		get{return m_TargetGear;}
		set{m_TargetGear = value;}
	}

	public float ThrottleInput{
		get{return m_ThrottleInput;}
		set{m_ThrottleInput = value;}
	}

	public float BrakeInput{
		get{return m_BrakeInput;}
		set{m_BrakeInput = value;}
	}

	public float SteerInput{
		get{return m_SteerInput;}
		set{m_SteerInput = value;}
	}

	// No gear (neutral) and no pedal or steering input.
	public void Reset(){
		m_TargetGear = AutoMaticState.NULL;
		m_ThrottleInput = 0f;
		m_BrakeInput = 0f;
		m_SteerInput = 0f;
	}
}
