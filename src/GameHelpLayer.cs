using UnityEngine;

/// <summary>
/// Help pop-up, opened from the pause pop-up; close goes back to it.
/// </summary>
public class GameHelpLayer : GamePopUpBase
{
	public UIButton m_ButtonClose;

	private static GameHelpLayer _instance;

	public static GameHelpLayer instance
	{
		get { return _instance;}
	}

	private void Awake()
	{
		_instance = this;

		UIEventListener.Get(m_ButtonClose.gameObject).onClick = OnClose;
	}

	private void OnClose(GameObject obj)
	{
		GameUIManager.instance.popLayer();
	}

	public override void initLayer()
	{
	}

	public override void LayerToCenterFinish()
	{
	}

	public override void LayerToUpperFinish()
	{
	}
}
