/*
 * Shows one recommended game: setting GameInfo fades the button in from transparent and scales it
 * up from zero over half a second while showing its icon, and a click opens the game's Android
 * link.
 */
using UnityEngine;

public class GameRecommendButton : MonoBehaviour
{
	public UITexture m_Texture;

	private XQGameXMLParser.GameInfo m_GameInfo;

	public XQGameXMLParser.GameInfo GameInfo
	{
		get { return m_GameInfo; }
		set
		{
			m_GameInfo = value;
			m_Texture.alpha = 0.0f;
			//显示出来
			TweenAlpha.Begin (gameObject, 0.5f, 1.0f);

			transform.localScale = Vector3.zero;
			TweenScale.Begin (gameObject, 0.5f, Vector3.one);

			m_Texture.mainTexture = m_GameInfo.icon_tex;
		}
	}

	// Use this for initialization
	void Start ()
	{

	}

	void OnClick() {
		Debug.Log ("打开：" + m_GameInfo.url_android);
		Application.OpenURL (m_GameInfo.url_android);
	}

}
