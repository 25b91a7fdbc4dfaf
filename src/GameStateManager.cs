/*
 * Holds the single current game state that other classes read and switch, starting at WaitReady
 * when the object awakes.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour
{
	public enum GameState
	{
		Cruise,//hook用：巡航状态

		WaitReady,
		WaitToStart,	
		Playing,
		Pause,
		Crash,
		WaitCountDown,
		WaitToResume,
        LevelUp
    }

	private GameState m_GameState;

	private static GameStateManager _instance;

	public GameState gameState
	{
		get { return m_GameState;}
		set { m_GameState = value;}
	}

	public static GameStateManager instance
	{
		get { return _instance;}
	}
	
	private void Awake()
	{
		// Touching the save singleton here makes sure it exists before play.
		GameSave save = GameSave.instance;	// Save file auto create

        Debug.Log("GameStateManager Awake");
		_instance = this;
		m_GameState = GameState.WaitReady;
	}
}
