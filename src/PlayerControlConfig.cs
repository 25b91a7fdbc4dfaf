using UnityEngine;

/// <summary>
/// The chosen touch controls (mode and side) and the input they feed to the car.
/// </summary>
public static class PlayerControlConfig {

	private static PlayerControlDirection m_Direction = PlayerControlDirection.LEFT;
	private static PlayerControlMode m_Mode = PlayerControlMode.BUTTONS;
	private static PlayerInput m_PlayerInput = new PlayerInput();

	public static PlayerControlDirection playerControlDirection{
		get{return m_Direction;}
		set{m_Direction = value;}
	}

	public static PlayerControlMode playerControlMode{
		get{return m_Mode;}
		set{m_Mode = value;}
	}

	public static PlayerInput playerInput{
		get{return m_PlayerInput;}
	}
}
