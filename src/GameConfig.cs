using UnityEngine;

/// <summary>
/// The run being played: game mode, car mode, level index (0 to 9) and the player's state.
/// </summary>
public static class GameConfig {

	private static GameMode m_GameMode = GameMode.Normal;
	private static CarMode m_CarMode = CarMode.SmallCar;
	private static int m_Level = 0;
	// Paused until a level's countdown lets the car go.
	private static PlayerState m_PlayerState = PlayerState.Pause;
	private static bool m_Night = false;

	public static GameMode GameMode{
		get{return m_GameMode;}
		set{m_GameMode = value;}
	}

	public static CarMode CarMode{
		get{return m_CarMode;}
		set{m_CarMode = value;}
	}

	public static int Level{
		get{return m_Level;}
		set{m_Level = value;}
	}

	public static PlayerState PlayerState{
		get{return m_PlayerState;}
		set{m_PlayerState = value;}
	}

	// Mutes or unmutes all game audio (music and sounds).
	public static bool GameSoundOpen{
		set{AudioListener.volume = value ? 1f : 0f;}
	}

	// Whether the current level is played at night; set by ComputNightLevel.
	public static bool NNight{
		get{return m_Night;}
	}

	// Levels 5 to 9 (the second page of a car mode) are night levels.
	public static void ComputNightLevel(){
		m_Night = m_Level >= 5 && m_Level <= 9;
	}
}
