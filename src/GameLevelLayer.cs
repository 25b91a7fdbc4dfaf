/*
 * Level-select popup that lays out pages of level buttons in a scroll view and moves between pages
 * with a SpringPanel. Awake registers the singleton, wires the buttons and reads the page width
 * from the panel's clip region. Start builds m_PageNum pages of five buttons, then adds a UIGrid
 * whose cell width equals the page width, so pages sit side by side. initLayer jumps to the page
 * holding GameConfig.Level. The arrow buttons and Update keep m_PageIndex and arrow visibility in
 * step with the spring target.
 */
using UnityEngine;
using System.Collections;

//关卡UI
public class GameLevelLayer : GamePopUpBase {
	//每页的个数
	private const int LevelInPage = 5;
	//上一页按钮
	public UIButton m_ButtonPre;
	//下一也按钮
	public UIButton m_ButtonNext;
	//关闭按钮
	public UIButton m_ButtonClose;
	//总页数
	private int m_PageNum = 0;
	//当前页
	private int m_PageIndex = 0;
	//当前页的宽度
	private int m_PageWidth = 0;
	//滑动区域
	public UIScrollView m_UIScrollView;
	//拿到grid的父控件
	public GameObject m_GridObj;
	//关卡预制
	public GameObject m_PrefabOfLevel;

	/// <summary>
	/// Fetched lazily because the SpringPanel may only exist after initLayer or updatePage adds it.
	/// </summary>
	private SpringPanel m_SpringPanel;

	private static GameLevelLayer _instance;
	public static GameLevelLayer instance{
		get{
			return _instance;
		}
	}

	//每页的页
	private ArrayList m_PageArray = new ArrayList();

	void Awake(){
		_instance = this;
		//上一页
		UIEventListener.Get(m_ButtonPre.gameObject).onClick = OnPrePage;
		//下一页
		UIEventListener.Get(m_ButtonNext.gameObject).onClick = OnNextPage;
		//关闭
		UIEventListener.Get(m_ButtonClose.gameObject).onClick = OnClose;
		//初始化每页的宽度
		m_PageWidth = (int)m_UIScrollView.GetComponent<UIPanel>().finalClipRegion.z;
		Debug.Log("m_PageWidth = "+m_PageWidth);
	}
	
	void Start () {
		//1、屏蔽前后页按钮
		m_ButtonPre.gameObject.SetActive(false);
		m_ButtonNext.gameObject.SetActive(false);

		//清除UIGrid组件
		UIGrid uiGrid = m_GridObj.gameObject.GetComponent<UIGrid>();
		// Any existing grid is removed before the pages are built. A new one is added only
		// afterwards, with cellWidth set to the page width.
		if(uiGrid){
			Destroy(uiGrid);
		}

		//裁剪为page
		m_PageIndex = 0;//第几页
		// Two pages of five give level indices 0 to 9.
		m_PageNum = 2;
		//循环创建page
		for(int i=0;i<m_PageNum;i++){
			//创建基础page界面
			GameObject page = new GameObject();
			//设置父级
			page.transform.parent = m_GridObj.transform;
			//名字
			page.name = i + "-page";

			ArrayList tmpArr = new ArrayList();//存放每个page
			//调整位置 以整个grid为父级进行原点定义
			page.transform.localScale=Vector3.one;
			page.transform.localPosition=Vector3.zero;
			//循环创建关卡按钮 先父后子
			for(int j=0;j<LevelInPage;j++){
				// For page 1 and slot 3 the level index is 5*1+3 = 8.
				int level = LevelInPage*i+j;//关卡ID = page*5+j
				//始化
				GameObject tmpObj = Instantiate(m_PrefabOfLevel); 
				tmpObj.SetActive(true);
				// Names are zero-padded, so level 8 becomes "08-AButton". The x position set below
				// spaces the five buttons a fifth of a page apart around the centre: a width of
				// 1000 gives -400, -200, 0, 200, 400.
				tmpObj.name = level.ToString("d2") + "-AButton";
				//设置父级
				tmpObj.transform.parent = page.transform;
				//设置缩放
				tmpObj.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
				//设置位置
				tmpObj.transform.localPosition = new Vector3((j-2)*(m_PageWidth/(float)LevelInPage),0,0);
				//获取脚本并初始化
				GameLevelButton levelButton = tmpObj.GetComponent<GameLevelButton>();
				levelButton.init(level);
				// Buttons are kept per page so updateAllLevels can refresh them.
				tmpArr.Add(levelButton);
			}
			//把page加到总page列表中
			m_PageArray.Add(tmpArr);
		}
		//必须创建UIGrid
		uiGrid = m_GridObj.gameObject.AddComponent<UIGrid>();
		//这个值要特别注意，要与横屏的尺寸相同
		uiGrid.cellWidth = m_PageWidth;
	}
	
	void Update () {
		//屏幕类似上区域
		if(this.transform.localPosition.x > 500f){
			return;
		}
		//SpringPanel
		if(m_SpringPanel == null){
			m_SpringPanel = this.m_UIScrollView.GetComponent<SpringPanel>();
		}

		if(m_SpringPanel != null && m_SpringPanel.enabled){
			//根据滚动坐标算出当前的页数
			m_PageIndex = -(int)m_SpringPanel.target.x/m_PageWidth;
			//显示或隐藏上一页按钮
			if(m_PageIndex == 0){
				if(m_ButtonPre.gameObject.activeSelf){
					m_ButtonPre.gameObject.SetActive(false);
					// The arrow's colour is set together with its visibility: clear when hidden,
					// white when shown.
					m_ButtonPre.defaultColor = Color.clear;
				}
			}else{
				if(!m_ButtonPre.gameObject.activeSelf){
					m_ButtonPre.gameObject.SetActive(true);
					m_ButtonPre.defaultColor = Color.white;
				}
			}
			//显示或隐藏下一页按钮
			if(m_PageIndex == m_PageNum-1){
				if(m_ButtonNext.gameObject.activeSelf){
					m_ButtonNext.gameObject.SetActive(false);
					m_ButtonNext.defaultColor = Color.clear;
				}
			}else{
				if(!m_ButtonNext.gameObject.activeSelf){
					m_ButtonNext.gameObject.SetActive(true);
					m_ButtonNext.defaultColor = Color.white;
				}
			}
		}
	}

	//启动
	public override void initLayer(){
		//判断当前页是否为第一页或最后一页
		m_PageIndex = GameConfig.Level/LevelInPage;
		// The starting page is the level index divided by five, so level 7 opens on page 1.
		if(m_PageIndex == 0){
			if(m_ButtonPre.gameObject.activeSelf){
				m_ButtonPre.gameObject.SetActive(false);
			}
		}else{
			if(!m_ButtonPre.gameObject.activeSelf){
				m_ButtonPre.gameObject.SetActive(true);
			}
		}
		if(m_PageIndex == m_PageNum-1){
			if(m_ButtonNext.gameObject.activeSelf){
				m_ButtonNext.gameObject.SetActive(false);
			}
		}else{
			if(!m_ButtonNext.gameObject.activeSelf){
				m_ButtonNext.gameObject.SetActive(true);
			}
		}
		//按钮初始设置为透明
		m_ButtonNext.defaultColor = Color.clear;
		// Both arrows stay transparent until LayerToCenterFinish turns them white when the
		// slide-in ends.
		m_ButtonPre.defaultColor = Color.clear;
		//重置
		m_UIScrollView.ResetPosition();
		//自动跳到当前页
		m_UIScrollView.MoveRelative(new Vector3(-m_PageWidth*m_PageIndex,0f,0f));
		//取消滚动后抖动效果
		SpringPanel spring = m_UIScrollView.GetComponent<SpringPanel>();
		// A SpringPanel is added if missing. Its target is set to the same offset the view was
		// just moved by, so it settles on the page without bouncing.
		if(!spring){
			spring = m_UIScrollView.gameObject.AddComponent<SpringPanel>();
		}
		spring.target = new Vector3(-m_PageWidth*m_PageIndex,0,0);
		spring.enabled = true;
	}

	//关闭
	private void OnClose(GameObject obj){
		//移除当前关卡UI
		GameUIManager.instance.popLayer();
	}

	//上一页
	private void OnPrePage(GameObject obj){
		// Paging is clamped at both ends, so m_PageIndex stays within 0 to m_PageNum-1.
		if(m_PageIndex == 0){
			return;
		}
		m_PageIndex -= 1;
		//显示或隐藏按钮
		if(m_PageIndex == 0){
			m_ButtonPre.gameObject.SetActive(false);
		}else{
			m_ButtonPre.gameObject.SetActive(true);
		}
		if(m_PageIndex == m_PageNum-1){
			m_ButtonNext.gameObject.SetActive(false);
		}else{
			m_ButtonNext.gameObject.SetActive(true);
		}
		updatePage();
	}

	//下一页
	private void OnNextPage(GameObject obj){
		if(m_PageIndex == m_PageNum-1){
			return;
		}
		m_PageIndex += 1;
		if(m_PageIndex == 0){
			m_ButtonPre.gameObject.SetActive(false);
		}else{
			m_ButtonPre.gameObject.SetActive(true);
		}
		if(m_PageIndex == m_PageNum-1){
			m_ButtonNext.gameObject.SetActive(false);
		}else{
			m_ButtonNext.gameObject.SetActive(true);
		}
		updatePage();
	}

	//更新当前显示的界面
	private void updatePage(){
		if(m_SpringPanel == null){
			m_SpringPanel = this.m_UIScrollView.GetComponent<SpringPanel>();
		}
		// Creates the SpringPanel if the scroll view has none, so paging works before any drag.
		if(m_SpringPanel == null){
			m_SpringPanel = this.m_UIScrollView.gameObject.AddComponent<SpringPanel>();
		}

		if(m_SpringPanel != null){
			m_SpringPanel.target = new Vector3(-m_PageWidth*m_PageIndex,0,0);
			m_SpringPanel.enabled = true;
		}

	}

	//按钮解锁之后调用
	public void updateAllLevels(){
		// Re-reads saved state for every button across all pages, so newly unlocked levels show
		// correctly.
		for(int i=0;i<m_PageArray.Count;i++){
			ArrayList tempList = (ArrayList)m_PageArray[i];//强制类型转换
			for(int j=0;j<tempList.Count;j++){
				((GameLevelButton)tempList[j]).updateLevelButton();
			}
		}
	}

	//向中间运动
	public override void LayerToCenterFinish(){
		//显示上一页按钮和下一页按钮
		m_ButtonNext.defaultColor = Color.white;
		m_ButtonPre.defaultColor = Color.white;
	}

	//运动到上层
	public override void LayerToUpperFinish(){
		//不做切换
	}
}
