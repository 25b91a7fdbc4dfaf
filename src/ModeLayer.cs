using UnityEngine;

/// <summary>
/// Mode screen: one ModeItem per game mode (Normal, Kids, Fun, Baby) and the buy-all item last.
/// </summary>
public class ModeLayer : MainLayerBase {
	
	public ModeItem[] m_ModeItems;
	
	private static ModeLayer _instance;
	
	public static ModeLayer instance{
		get{return _instance;}
	}
	
	void Awake(){
		_instance = this;
		
		// Item i gets GameMode i; the last one is the buy-all item.
		for(int i=0;i<m_ModeItems.Length;i++){
			m_ModeItems[i].GameMode = (GameMode)i;
		}
		m_ModeItems[m_ModeItems.Length-1].GameMode = GameMode.ModeNUM;
	}
	
	public override void initLayer()
	{
		updateItems();
	}
	
	public void updateItems(){
		for(int i=0;i<m_ModeItems.Length;i++){
			m_ModeItems[i].updateItem();
		}
	}
	
	public void LockToUnLock(){
		for(int i=0;i<m_ModeItems.Length;i++){
			m_ModeItems[i].LockToUnLock();
		}
	}
	
	public override void layerEnabled(bool enbaled)
	{
		
	}
}
