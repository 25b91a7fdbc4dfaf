using UnityEngine;

/// <summary>
/// The empty Start and Update do nothing.
/// </summary>
public class GameRePlayButtonPre : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
