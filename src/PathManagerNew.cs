using UnityEngine;

/// <summary>
/// The guide path: its PathPointNew children in order. The next point to pass is green
/// (ShowAndEnabled), the later ones red (ShowAndDisabled), the passed ones hidden.
/// </summary>
public class PathManagerNew : MonoBehaviour {

	//how fast the points' texture scale runs from 0 to 1 (cycles a second)
	private const float UVSPEED = 1f;

	public Material GreenDown_Material;
	public Material GreenUV_Material;
	public Material RedDown_Material;
	public Material RedUV_Material;

	private PathPointNew[] m_PathPoints;
	private PathPointState[] m_States;
	private float m_UVScaleValue;

	private static PathManagerNew _instance;

	//null in a scene without a path
	public static PathManagerNew Instance(){
		if(_instance){
			return _instance;
		}
		return null;
	}

	public float uvScaleValue{
		get{return m_UVScaleValue;}
		set{m_UVScaleValue = value;}
	}

	//the current state of each point
	public PathPointState[] PathPointStates{
		get{
			for(int i=0;i<m_PathPoints.Length;i++){
				m_States[i] = m_PathPoints[i].PathPointState;
			}
			return m_States;
		}
	}

	void Awake(){
		_instance = this;
		m_PathPoints = GetComponentsInChildren<PathPointNew>();
		m_States = new PathPointState[m_PathPoints.Length];
		for(int i=0;i<m_PathPoints.Length;i++){
			m_PathPoints[i].pathIndex = i;
			m_PathPoints[i].PathManager = this;
			m_PathPoints[i].PathPointState = i == 0 ? PathPointState.ShowAndEnabled : PathPointState.ShowAndDisabled;
		}
	}

	void Update(){
		// In a replay the recorded value is shown.
		if(GameConfig.PlayerState == PlayerState.Replay){
			return;
		}
		m_UVScaleValue += Time.deltaTime * UVSPEED;
		if(m_UVScaleValue >= 1f){
			m_UVScaleValue -= 1f;
		}
	}

	//the car has passed point pathIndex: hide it, the next one turns green
	public void sendInformation(int pathIndex){
		m_PathPoints[pathIndex].PathPointState = PathPointState.Hidden;
		if(pathIndex + 1 < m_PathPoints.Length){
			m_PathPoints[pathIndex + 1].PathPointState = PathPointState.ShowAndEnabled;
		}
	}

	//puts the points back as a replay frame recorded them
	public void ResetPathPointsState(PathPointState[] states){
		if(states == null){
			return;
		}
		for(int i=0;i<m_PathPoints.Length && i<states.Length;i++){
			m_PathPoints[i].PathPointState = states[i];
		}
	}
}
