/*
 * A persistent singleton for on-screen logging. Awake builds a white 20-point label style and
 * derives how many lines fit on screen; other classes pass messages to Log.
 */
using UnityEngine;
using System.Collections;

public class GUILog : MonoBehaviour 
{
	private static GUILog _instance;
	public static GUILog instance
	{
		get
		{
			if(_instance == null)
				_instance = new GameObject("GUILog").AddComponent<GUILog>();
			return _instance;
		}
	}

	private int maxLine = 30;
	private int index = 0;
	Color labelColor = new Color(1,1,1);
	private int labelSize = 20;

	private string _text = "Log:";

	private GUIStyle labelStyle;

	System.Collections.ArrayList _ArrayList = new System.Collections.ArrayList();

	void Awake()
	{
		DontDestroyOnLoad(this);
		labelStyle = new GUIStyle();
		labelStyle.normal.background = null;
		labelStyle.normal.textColor = labelColor;
		labelStyle.fontSize = labelSize;
		// The line count is screen height divided by line height, truncated to an int. A
		// 1080-pixel screen with 24-pixel lines gives 45.
		maxLine = (int)(Screen.height/labelStyle.lineHeight);
	}

	public void Log(string str)
	{
	}
}
