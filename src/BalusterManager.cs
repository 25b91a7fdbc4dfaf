using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A barrier: its child transforms are the arms, which rise (Open) while the player's car is in
/// this object's trigger and fall (Close) when it has left.
/// </summary>
public class BalusterManager : MonoBehaviour {

	//arm angle about X when closed and when open
	private const float CLOSEX = 0f;
	private const float OPENX = -80f;
	//degrees a second
	private const float SPEED = 80f;

	private Transform[] m_Arms;
	private Quaternion[] m_ArmRotations;
	private BalusterInfo[] m_Infos;
	//the car's colliders now inside the trigger
	private List<Collider> m_Inside = new List<Collider>();

	private static BalusterManager _instance;

	//null in a scene without a barrier
	public static BalusterManager Instance(){
		if(_instance){
			return _instance;
		}
		return null;
	}

	void Awake(){
		_instance = this;
		m_Arms = new Transform[transform.childCount];
		m_ArmRotations = new Quaternion[m_Arms.Length];
		m_Infos = new BalusterInfo[m_Arms.Length];
		for(int i=0;i<m_Arms.Length;i++){
			m_Arms[i] = transform.GetChild(i);
			m_ArmRotations[i] = m_Arms[i].localRotation;
			m_Infos[i].rotationX = CLOSEX;
			m_Infos[i].balusterState = BalusterState.Close;
			setArm(i);
		}
	}

	void Update(){
		// In a replay the recorded arms are shown.
		if(GameConfig.PlayerState == PlayerState.Replay){
			return;
		}
		// A destroyed car (replaced for a replay) sends no exit.
		m_Inside.RemoveAll(c => !c);
		BalusterState state = m_Inside.Count > 0 ? BalusterState.Open : BalusterState.Close;
		float target = state == BalusterState.Open ? OPENX : CLOSEX;
		for(int i=0;i<m_Arms.Length;i++){
			m_Infos[i].balusterState = state;
			m_Infos[i].rotationX = Mathf.MoveTowards(m_Infos[i].rotationX, target, SPEED * Time.deltaTime);
			setArm(i);
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == LayerMask.NameToLayer("PlayerCar") && !m_Inside.Contains(other)){
			m_Inside.Add(other);
		}
	}

	void OnTriggerExit(Collider other){
		m_Inside.Remove(other);
	}

	//the arms now, for a replay frame
	public BalusterInfo[] GetInfo(){
		return (BalusterInfo[])m_Infos.Clone();
	}

	//puts the arms as a replay frame recorded them
	public void SetInfo(BalusterInfo[] infos){
		if(infos == null){
			return;
		}
		for(int i=0;i<m_Arms.Length && i<infos.Length;i++){
			m_Infos[i] = infos[i];
			setArm(i);
		}
	}

	private void setArm(int i){
		m_Arms[i].localRotation = m_ArmRotations[i] * Quaternion.Euler(m_Infos[i].rotationX, 0f, 0f);
	}
}
