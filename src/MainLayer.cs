/*
 * Main menu layer with one button per car mode showing that mode's star total, plus share, rate,
 * settings, shop, quit and recommendation buttons. Picking a car mode stores it in
 * GameConfig.CarMode and asks MainUIManager to push the mode layer. initLayer runs at start and
 * whenever the menu comes back into view; it recounts stars from the save and reshuffles the
 * recommendations.
 */
using UnityEngine;
using System.Collections;

public class MainLayer : MainLayerBase {
	
	public GameObject[] m_ObjCarModes;
	public UILabel[] m_CarModes_Label;//每个车模式总的获得star数
	public UISprite[] m_CarModes_Sprite;//"无车库"图片
	public GameObject m_ObjShare;
	public GameObject m_ObjRate;
	public GameObject m_ObjSetting;
	public GameObject m_ObjShop;
	
	//语言相关这些只能写在subLayer中
	public GameObject m_Title_EN;
	public GameObject m_Title_CN;
	
	public GameObject m_Button_Quit;
	
	private GameRecommendButton[] m_GameRecommendButtons;
	
	private static MainLayer _instance;
	
	public static MainLayer instance{
		get{return _instance;}
	}
	
	void Awake(){
		_instance = this;
		
		m_Title_EN.SetActive(false);
		m_Title_CN.SetActive(true);
		
		// The star labels start hidden and the no-garage sprites start shown.
		for(int i=0;i<m_CarModes_Label.Length;i++){
			m_CarModes_Label[i].gameObject.SetActive(false);
		}
		
		for(int i=0;i<m_CarModes_Sprite.Length;i++){
			m_CarModes_Sprite[i].gameObject.SetActive(true);
		}
		
		UIEventListener.Get(m_ObjShare.gameObject).onClick = OnShare;
		UIEventListener.Get(m_ObjRate.gameObject).onClick = OnRate;
		UIEventListener.Get(m_ObjSetting.gameObject).onClick = OnSetting;
		UIEventListener.Get(m_ObjShop.gameObject).onClick = OnShop;
		UIEventListener.Get(m_Button_Quit.gameObject).onClick = OnQuit;
		
		for(int i=0;i<m_ObjCarModes.Length;i++){
			UIEventListener.Get(m_ObjCarModes[i].gameObject).onClick = OnCarMode;
		}
		
		m_GameRecommendButtons = gameObject.GetComponentsInChildren<GameRecommendButton>();
	}
	
	void Start () {
		isEnabled = true;
	}
	
	void Update () {
		
	}
	
	public override void initLayer()
	{
		for(int i=0;i<m_ObjCarModes.Length;i++){
			//获得车模式下第i个获得star的个数之和
			Transform tempTrans = m_ObjCarModes[i].transform.FindChild("Label Stars");
			UILabel labelCount = tempTrans.GetComponent<UILabel>();
			int sum = 0;
			// Adds stars over all game modes and the first ten levels of each; only
			// passed levels count.
			for(int j=0;j<(int)GameMode.ModeNUM;j++){
				for(int k=0;k<10;k++){
					GameSave.LevelData level = GameSave.instance.getLevelData((GameMode)j,(CarMode)i,k);
					if(level.nLevelState == GameSave.LevelState.Pass)
						sum += level.nStar;
				}
			}
			// Shows the total after an x, for example "x7".
			labelCount.text = "x"+sum;
		}
		
		updateGameRecommend();
	}
	
	public void updateGameRecommend(){
		
		// Does nothing until the recommendation data is ready; then each button gets a random,
		// distinct entry, and when entries run out the remaining buttons keep what they had.
		if(XQGameRecommendData.instance.ready == false){
			return;
		}
		
		ArrayList arrayList = new ArrayList(XQGameRecommendData.instance.localArray);
		
		for(int i=0;i<m_GameRecommendButtons.Length && arrayList.Count > 0;i++){
			int index = Random.Range(0,arrayList.Count);
			m_GameRecommendButtons[i].GameInfo = (XQGameXMLParser.GameInfo)arrayList[index];
			arrayList.RemoveAt(index);
		}
	}
	
	public override void layerEnabled(bool enbaled)
	{
		
	}
	
	void OnShare(GameObject obj){
		UMengSocial.instance.openShare("Parking3D");
	}
	void OnRate(GameObject obj){
		PopUpRate.instance.openRateLink();
	}
	void OnSetting(GameObject obj){
		MainUIManager.instance.showPopUp(SettingLayer.instance);
	}
	void OnShop(GameObject obj){
		MainUIManager.instance.pushLayer(UpgateLayer.instance);
	}
	void OnCarMode(GameObject obj){
		for(int i=0;i<m_ObjCarModes.Length;i++){
			// The clicked button's position in m_ObjCarModes becomes the car mode, so the array
			// order must follow the CarMode values.
			if(m_ObjCarModes[i].gameObject.Equals(obj)){
				GameConfig.CarMode = (CarMode)i;
				MainUIManager.instance.pushLayer(ModeLayer.instance);
			}
		}
	}
	
	void OnQuit(GameObject obj){
		AndroidHandle.Call("GameQuit");
	}
}
