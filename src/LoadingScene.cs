using UnityEngine;

/// <summary>
/// Script of the loading scene: loads the scene that GameTools.LoadLevel stored in curScene.
/// </summary>
public class LoadingScene : MonoBehaviour {
	
	public static string curScene;
	
	void Start () {
		Application.LoadLevel(curScene);
	}
}
