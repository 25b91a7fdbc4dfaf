/*
 * Shows stacked warning lines in red across the top third of the screen. Warn appends a line and
 * rebuilds the text that OnGUI draws. A repeating timer removes the oldest line every two seconds.
 */
using UnityEngine;
using System.Collections;

public class XQWarnning : MonoBehaviour
{
	System.Collections.ArrayList m_ArrayList;
	string m_ShowText ;
	GUIStyle m_LabelStyle;

	private int m_Index;

	private static XQWarnning _instance;
	public static XQWarnning instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("XQWarnning").AddComponent<XQWarnning>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		m_ArrayList  = new System.Collections.ArrayList();

		m_LabelStyle = new GUIStyle();
		m_LabelStyle.normal.background = null;
		m_LabelStyle.normal.textColor = new Color(1,0,0);
		m_LabelStyle.fontSize = 30;
		m_LabelStyle.alignment = TextAnchor.LowerCenter;
	}

	public void Warn(string warnStr)
	{
		m_ArrayList.Add(warnStr + "\n");

		m_ShowText = string.Empty;
		for(int i = 0;i < m_ArrayList.Count;i ++)
		{
			m_ShowText += m_ArrayList[i];
		}

		// The IsInvoking guard keeps repeats from stacking. The timer is never cancelled, so three
		// warnings given at once vanish at 2, 4 and 6 seconds.
		if(!IsInvoking("TimeToClean"))
			InvokeRepeating("TimeToClean",2, 2);
	}

	void OnGUI()
	{
		// LowerCenter alignment keeps the newest line at the bottom of the band.
		GUI.Label(new Rect(0,0,Screen.width,Screen.height/3),m_ShowText,m_LabelStyle);
	}

	void TimeToClean()
	{
		if(m_ArrayList.Count > 0)
		{
			m_ArrayList.RemoveAt(0);
		}

		m_ShowText = string.Empty;
		for(int i = 0;i < m_ArrayList.Count;i ++)
		{
			m_ShowText += m_ArrayList[i];
		}
	}
}
