// Stands in for the ProFlares plug-in's ProFlareBatch: keeps its two cameras; draws nothing.
using UnityEngine;

public class ProFlareBatch : MonoBehaviour {
	public Camera FlareCamera;
	public Camera GameCamera;

	public void SwitchCamera(Camera newCamera){
		GameCamera = newCamera;
	}

	public void ForceRefresh(){
	}
}
