/*
 * Builds a paged strip of level tiles and slides between the pages. Start makes two pages of five
 * LevelButton tiles each, with indices 0 to 9, and a grid spaces the pages one page width apart.
 * The page width is the scroll panel's clip width, read in Awake. Paging sets a SpringPanel target
 * at minus the page width times the page index, and Update derives the current page back from that
 * target to show or hide the previous and next arrows. initLayer returns to page 0, refreshes
 * every tile and fills the recommendation buttons.
 */
using UnityEngine;
using System.Collections;

public class LevelLayer : MainLayerBase {
	
	private const int LevelInPage = 5;
	
	public UIButton m_ButtonPre;
	public UIButton m_ButtonNext;
	private int m_PageNum;
	private int m_PageIndex;
	
	private int m_PageWidth;
	
	private static LevelLayer _instance;
	
	public UIScrollView m_UIScrollView;
	public GameObject m_GridObj;
	
	public GameObject m_PrefabOfLevel;
	
	private SpringPanel m_SpringPanel;
	
	/// <summary>
	/// Holds one ArrayList of LevelButton per page, in page order; initLayer and updateAllLevels
	/// walk it to refresh tiles.
	/// </summary>
	private ArrayList m_PageArray = new ArrayList();
	
	//语言相关这些只能写在subLayer中
	public GameObject m_Obj_EN;
	public GameObject m_Obj_CN;
	
	private GameRecommendButton[] m_GameRecommendButtons;
	
	public static LevelLayer instance{
		get{return _instance;}
	}
	
	void Awake(){
		_instance = this;
		
		m_Obj_EN.SetActive(false);
		m_Obj_CN.SetActive(true);
		
		UIEventListener.Get(m_ButtonPre.gameObject).onClick = OnPrePage;
		UIEventListener.Get(m_ButtonNext.gameObject).onClick = OnNextPage;
		
		// The z of the final clip region is its width, used as the width of one page.
		m_PageWidth = (int)m_UIScrollView.GetComponent<UIPanel>().finalClipRegion.z;
		Debug.Log("m_PageWidth = " + m_PageWidth);
		
		m_GameRecommendButtons = gameObject.GetComponentsInChildren<GameRecommendButton>();
	}
	
	void Start () {
		
		// Any grid already on the grid object is removed, so the pages are laid out only by the
		// grid added at the end of Start.
		UIGrid unityUIGrid = m_GridObj.gameObject.GetComponent<UIGrid>();
		if(unityUIGrid != null){
			DestroyObject(unityUIGrid);
		}
		
		m_PageIndex = 0;
		m_PageNum = 2;
		//生成子界面按钮
		for(int i=0;i<m_PageNum;i++){
			GameObject page = new GameObject();
			page.transform.parent = m_GridObj.transform;
			page.name = i +"-page";
			
			ArrayList pageLevels = new ArrayList();
			
			page.transform.localScale = Vector3.one;
			page.transform.localPosition = Vector3.zero;
			
			for(int j=0;j<LevelInPage;j++){
				// Levels are numbered across pages: page 1, slot 3 gives 5*1+3 = 8, named
				// "08-AButton" and showing 9.
				int index = LevelInPage * i +j;
				GameObject button = GameObject.Instantiate(m_PrefabOfLevel);
				button.SetActive(true);
				
				button.name = index.ToString("d2") + "-AButton";
				button.transform.parent = page.transform;
				button.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
				// Centres the five tiles on the page: with a 1000-wide page, slots 0 to 4 sit at
				// -400, -200, 0, 200 and 400.
				button.transform.localPosition = new Vector3((j-2)*(m_PageWidth/(float)LevelInPage),0,0);
				
				LevelButton levelButton = button.GetComponent<LevelButton>();
				
				levelButton.init(index);
				
				pageLevels.Add(levelButton);
			}
			
			m_PageArray.Add(pageLevels);
		}
		
		
		//统一使UIGrid组件
		UIGrid uiGrid = m_GridObj.gameObject.AddComponent<UIGrid>();
		// A cell width equal to the page width puts the pages exactly one scroll step apart.
		uiGrid.cellWidth = m_PageWidth;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Layers wait off-screen to the right, where MainUIManager parks them at the display
		// width, so page tracking is skipped there.
		if(transform.localPosition.x > 500f){
			return;
		}
		
		if(m_SpringPanel == null){
			m_SpringPanel = m_UIScrollView.GetComponent<SpringPanel>();
		}
		
		if(m_SpringPanel != null && m_SpringPanel.enabled == true){
			// The unary minus applies before the division: a target x of -1200 with a 1200 page
			// width gives page 1.
			m_PageIndex = - (int)(m_SpringPanel.target.x)/m_PageWidth;
			
			if(m_PageIndex == 0){
				if(m_ButtonPre.gameObject.activeSelf){
					m_ButtonPre.gameObject.SetActive(false);
				}
			}else{
				if(!m_ButtonPre.gameObject.activeSelf){
					//临时处理bug【使collider生效】
					m_ButtonPre.gameObject.SetActive(false);
					m_ButtonPre.gameObject.SetActive(true);
				}
			}
			
			// The next arrow hides on the last page, index m_PageNum-1, and shows on any other.
			if(m_PageIndex == m_PageNum -1){
				if(m_ButtonNext.gameObject.activeSelf){
					m_ButtonNext.gameObject.SetActive(false);
				}
			}else{
				if(!m_ButtonNext.gameObject.activeSelf){
					//临时处理bug【使collider生效】
					m_ButtonNext.gameObject.SetActive(false);
					m_ButtonNext.gameObject.SetActive(true);
				}
			}
			
		}
	}
	
	public override void initLayer(){
		m_PageIndex = 0;
		
		m_ButtonPre.gameObject.SetActive(false);
		// Hidden, it misses the end-of-slide enabling: its collider is switched on for when paging shows it.
		m_ButtonPre.isEnabled = true;
		m_ButtonNext.gameObject.SetActive(true);
		
		// Snaps the view back and aims the spring at page 0, so the layer always opens on the
		// first page.
		m_UIScrollView.ResetPosition();
		
		
		SpringPanel sp = m_UIScrollView.GetComponent<SpringPanel>();
		if(!sp){
			sp = m_UIScrollView.gameObject.AddComponent<SpringPanel>();
		}
		
		sp.target = new Vector3(-m_PageWidth*m_PageIndex,0,0);
		sp.enabled = true;
		
		
		//init all LevelButton
		for(int i=0;i<m_PageArray.Count;i++){
			ArrayList list = (ArrayList)m_PageArray[i];
			for(int j=0;j<list.Count;j++){
				((LevelButton)list[j]).updateLevelButton();
			}
		}
		
		// The arrows stay invisible while the layer slides in; layerEnabled(true) turns them white
		// once the slide ends at the centre.
		m_ButtonNext.defaultColor = Color.clear;
		m_ButtonPre.defaultColor = Color.clear;
		
		updateGameRecommend();
	}
	
	
	public void updateGameRecommend(){
		
		if(XQGameRecommendData.instance.ready == false){
			return;
		}
		
		// Copies the list so removing picked entries never touches the shared data; each button
		// gets a distinct game while entries are left.
		ArrayList arrayList = new ArrayList(XQGameRecommendData.instance.localArray);
		
		for(int i=0;i<m_GameRecommendButtons.Length && arrayList.Count > 0;i++){
			int index = Random.Range(0,arrayList.Count);
			m_GameRecommendButtons[i].GameInfo = (XQGameXMLParser.GameInfo)arrayList[index];
			arrayList.RemoveAt(index);
		}
	}
	
	void OnPrePage(GameObject obj){
		// Clicks past the first or last page are ignored, which keeps m_PageIndex within 0 to
		// m_PageNum-1.
		if(m_PageIndex == 0){
			return;
		}
		m_PageIndex--;
		
		// The arrows are set at once here instead of waiting for Update to read the spring target.
		m_ButtonPre.gameObject.SetActive(m_PageIndex == 0?false:true);
		m_ButtonNext.gameObject.SetActive(m_PageIndex == m_PageNum-1?false:true);
		
		updatePage();
	}
	
	void OnNextPage(GameObject obj){
		if(m_PageIndex == m_PageNum-1){
			return;
		}
		m_PageIndex++;
		m_ButtonPre.gameObject.SetActive(m_PageIndex == 0?false:true);
		m_ButtonNext.gameObject.SetActive(m_PageIndex == m_PageNum-1?false:true);
		
		updatePage();
	}
	
	/// <summary>
	/// Reuses the scroll view's SpringPanel or adds one, then springs to the page offset: page 1
	/// with a 1200 width targets x = -1200.
	/// </summary>
	private void updatePage(){
		if(m_SpringPanel == null){
			m_SpringPanel = m_UIScrollView.GetComponent<SpringPanel>();
		}
		if(m_SpringPanel == null){
			m_SpringPanel = m_UIScrollView.gameObject.AddComponent<SpringPanel>();
		}
		if(m_SpringPanel != null){
			m_SpringPanel.target = (new Vector3(-m_PageWidth*m_PageIndex,0,0));
			m_SpringPanel.enabled = true;
		}
	}
	
	/// <summary>
	/// Rereads the save for every tile without changing the page.
	/// </summary>
	public void updateAllLevels(){
		for(int i=0;i<m_PageArray.Count;i++){
			ArrayList list = (ArrayList)m_PageArray[i];
			for(int j=0;j<list.Count;j++){
				((LevelButton)list[j]).updateLevelButton();
			}
		}
	}
	
	public override void layerEnabled(bool enbaled)
	{
		if(enbaled){
			m_ButtonNext.defaultColor = Color.white;
			m_ButtonPre.defaultColor = Color.white;
		}
	}
}
