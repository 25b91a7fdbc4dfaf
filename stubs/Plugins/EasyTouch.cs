// Stands in for the EasyTouch plug-in: only its instance and the NGUI settings the game makes.
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch : MonoBehaviour {
	private static EasyTouch _instance;
	public static EasyTouch instance{
		get{
			if(_instance == null){
				_instance = new GameObject("EasyTouch").AddComponent<EasyTouch>();
			}
			return _instance;
		}
	}

	public bool enabledNGuiMode;
	public List<Camera> nGUICameras = new List<Camera>();
	public LayerMask nGUILayers;
}
