/*
 * Popup listing upgrade items; it opens and closes through GameUIManager and refreshes every item
 * each time initLayer runs.
 */
using UnityEngine;

public class GameUpgateLayer : GamePopUpBase
{
	public UpgateItem[] m_UpgateItems;
	
	private static GameUpgateLayer _instance;
	
	public static GameUpgateLayer instance
	{
		get { return _instance;}
	}

	public UIButton m_ButtonClose;
	
	private void Awake()
	{
		_instance = this;

		// The first four items get GameMode 1 to 4 and OtherMode 0; later items keep their
		// GameMode and get OtherMode 1, 2 and so on, e.g. item 5 gets 2.
		for (int i=0; i<m_UpgateItems.Length; ++i)
		{
			if(i<4)
			{
				m_UpgateItems[i].GameMode = (GameMode)(i+1);
				m_UpgateItems[i].OtherMode = 0;
			}
			else
			{
				m_UpgateItems[i].OtherMode = i-4+1;
			}
		}
		
		UIEventListener.Get(m_ButtonClose.gameObject).onClick = OnClose;
	}
	
	private void OnClose(GameObject obj)
	{
        GameUIManager.instance.popLayer();
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public override void initLayer()
	{
		updateItems ();
	}

	public void updateItems()
	{
		for (int i=0; i<m_UpgateItems.Length; ++i)
		{
			m_UpgateItems[i].updateItem();
		}
	}

	public override void LayerToCenterFinish()
	{
	}
	
	public override void LayerToUpperFinish()
	{
	}
}
