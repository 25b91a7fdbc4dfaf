using UnityEngine;

/// <summary>
/// The level timer, in hundredths of a second; it runs only while the car is being played.
/// </summary>
public class GameLayerCountDown : MonoBehaviour {

	// Target seconds per [car mode, level], the basis of stars and score: 60 for every level.
	public static float[,] TIMES = new float[(int)CarMode.ModeNUM, 10]{
		{60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f},
		{60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f},
		{60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f, 60f},
	};

	//shows the time as 00:00:00
	public UILabel m_LabelTime;

	//hundredths, kept as float so small frames add up
	private float m_Time;

	public int Time{
		get{return (int)m_Time;}
		set{
			m_Time = value;
			m_LabelTime.text = GameTools.timeToString(value);
		}
	}

	void Awake(){
		Time = 0;
	}

	void Update(){
		if(GameStateManager.instance.gameState != GameStateManager.GameState.Playing){
			return;
		}
		if(GameConfig.PlayerState != PlayerState.Play){
			return;
		}
		// UnityEngine is named: the Time property hides the engine's Time here.
		m_Time += UnityEngine.Time.deltaTime * 100f;
		m_LabelTime.text = GameTools.timeToString((int)m_Time);
	}
}
