using UnityEngine;

/// <summary>
/// Menu shop: the upgrade items, mapped as in GameUpgateLayer. Closed with the return button.
/// </summary>
public class UpgateLayer : MainLayerBase {
	
	public UpgateItem[] m_UpgateItems;
	
	private static UpgateLayer _instance;
	
	public static UpgateLayer instance{
		get{return _instance;}
	}
	
	void Awake(){
		_instance = this;
		
		// The first four items sell GameMode 1..4 (ModeNUM = everything); later ones OtherMode 1, 2.
		for(int i=0;i<m_UpgateItems.Length;i++){
			if(i<4){
				m_UpgateItems[i].GameMode = (GameMode)(i+1);
				m_UpgateItems[i].OtherMode = 0;
			}else{
				m_UpgateItems[i].OtherMode = i-4+1;
			}
		}
	}
	
	public override void initLayer()
	{
		updateItems();
	}
	
	public void updateItems(){
		for(int i=0;i<m_UpgateItems.Length;i++){
			m_UpgateItems[i].updateItem();
		}
		
		// Off centre the layer's buttons stay off, as MainLayerBase leaves them.
		if(!isEnabled){
			GameTools.setButtonsEnable(gameObject,false,false);
		}
	}
	
	public override void layerEnabled(bool enbaled)
	{
		// The base has just switched every button on: bought items go off again.
		if(enbaled){
			updateItems();
		}
	}
}
