/*
 * Builds the recommended-games list from a stored config and a server copy. The local pass parses
 * the stored XML and starts one icon load per entry, then counts callbacks until the list is
 * ready. The online pass delivers its list to callback_downloadOnLineXML. Once both passes are
 * finished, adjustLocalAndOnLineXML downloads the icons that need fetching, saves the online XML
 * and reruns the local pass.
 */
using UnityEngine;
using System.Collections;

public class XQGameRecommendData : MonoBehaviour
{

	ArrayList _localGameArray = new ArrayList ();
	ArrayList _loaclGameArray_XML = new ArrayList ();
	ArrayList _onlineGameArray_XML = new ArrayList ();
	/// <summary>
	/// _count is the number of icon loads started and _countTemp the number that have called back;
	/// the list is complete when the two are equal.
	/// </summary>
	int _count = 0;
	int _countTemp = 0;

	int _countOnLineTargetImage = 0;
	

	bool _isReady = false;
	bool _isLocalXMLFinish = false;//是否解析本地XML完成
	bool _isOnLineXMLFinish = false;//是否从服务器端解析XML完成
	
	static XQGameRecommendData _instance;
	
	/// <summary>
	/// Creates a host GameObject on first access if none exists; the new component's Awake then
	/// stores itself as _instance.
	/// </summary>
	public static XQGameRecommendData instance {
		get { 
			if (_instance == null) {
				_instance = new GameObject ("XQGameRecommendData").AddComponent<XQGameRecommendData> ();
			}
			return _instance;
		}
	}
	
	void Awake ()
	{
		_instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public bool ready {
		get { return this._isReady; }
	}

	public void loadLocalData ()
	{
		//脚本
		StartCoroutine (loadLoaclXML ());
	}
	
	//从服务器取下来的文件
	IEnumerator loadLoaclXML ()
	{
		string XML_NAME = "GameRecommendConfig.xml";
		
		WWW wwwXML = XQGameFileController.instance.loadFile (XML_NAME, false);
		yield return wwwXML;
		if (wwwXML.error != null) {
			Debug.Log ("wwwXML.error=" + wwwXML.error);
		} else {
			Debug.Log ("wwwXML.Finish=wwwXML.bytes.Length = " + wwwXML.bytes.Length);
			// A response of 100 bytes or fewer is treated as having no config, and the previous
			// local list stays in place.
			if (wwwXML.bytes.Length > 100) {
				XQGameXMLParser xmlParser = new XQGameXMLParser ();
				ArrayList gameArray = xmlParser.parseConfigWithBytes (wwwXML.bytes);
				if (gameArray.Count != 0) {
                    
					_loaclGameArray_XML = gameArray;
					startLoadLocalImage (gameArray);
				}
			}
		}
		// The flag is set on every outcome, errors included, so a failed local read does not hold
		// back the online comparison.
		_isLocalXMLFinish = true;
		if (_isLocalXMLFinish && _isOnLineXMLFinish) {
			adjustLocalAndOnLineXML (_loaclGameArray_XML, _onlineGameArray_XML);
		}
	}



	void startLoadLocalImage (ArrayList gameArray)
	{
		_localGameArray = new ArrayList ();
		_count = gameArray.Count;
		_countTemp = 0;
		for (int i = 0; i < gameArray.Count; i++) {
			XQGameXMLParser.GameInfo gameInfo = (XQGameXMLParser.GameInfo)gameArray [i];
			Debug.Log ("gameInfo.name = " + gameInfo.c_name);
			XQGameLocalImage.startLoad (gameInfo);
		}
	}

	/// <summary>
	/// Example: with three loads started and one icon null, the third call makes _countTemp equal
	/// _count, sets ready and leaves two entries in the list.
	/// </summary>
	public void callback_loadLocalImageFinish (XQGameXMLParser.GameInfo gameInfo)
	{
		_countTemp++;
		// Entries whose icon failed to load still count toward completion but are left out of the
		// list.
		if (gameInfo.icon_tex == null) {
			if (_count == _countTemp) {
				Debug.Log (" null  Finish:" + gameInfo.icon_url);
			}
		} else {
			_localGameArray.Add (gameInfo);
		}

		if (_countTemp == _count) {
			_isReady = true;
			Debug.Log ("刷新列表");
			if (Application.loadedLevelName.Equals (SceneName.nMain)) {
				if (MainLayer.instance && MainLayer.instance.IsEnabled) {
					MainLayer.instance.updateGameRecommend ();
				}
				if (LevelLayer.instance && LevelLayer.instance.IsEnabled) {
					LevelLayer.instance.updateGameRecommend ();
				}
			}
		}
	}

	public ArrayList localArray {
		get {
			return this._localGameArray;
		}
	}


	public void loadOnLineData ()
	{
		XQGameOnLineXML.instance.startDownLoad ();
	}

	public void callback_downloadOnLineXML (ArrayList array)
	{
		_isOnLineXMLFinish = true;
		_onlineGameArray_XML = array;
		if (_isLocalXMLFinish && _isOnLineXMLFinish) {			
			adjustLocalAndOnLineXML (_loaclGameArray_XML, _onlineGameArray_XML);
		}
	}

	//服务器上的的XML跟本地XML进行比较
	//1.本地有(版本一样 配置文件比对);2,本地有(版本不一样) 3.本地没有
	public void adjustLocalAndOnLineXML (ArrayList local, ArrayList online)
	{
		if (online.Count == 0) {
			return;
		}
		string serverImageFolder = XQGameOnLineXML.URL + "GameRecommend_CN/";
		_countOnLineTargetImage = 0;
		for (int i = 0; i < online.Count; i++) {
			XQGameXMLParser.GameInfo onlineInfo = (XQGameXMLParser.GameInfo)online [i];			
			bool isFindSame = false;
			for (int j = 0; j < local.Count; j++) {
				XQGameXMLParser.GameInfo loaclInfo = (XQGameXMLParser.GameInfo)local [j];
				if (onlineInfo.c_name.Equals (loaclInfo.c_name)) {
					isFindSame = true;
					// A matching name with a changed version, or with the same version but no icon
					// file on disk, starts a download; the inner loop stops at the first name
					// match.
					if (onlineInfo.c_version != loaclInfo.c_version) {
						_countOnLineTargetImage++;
						Debug.Log ("开始下载图片");
						XQGameOnLineImage.startLoad (serverImageFolder, onlineInfo.icon_url);
					}else if(XQGameFileController.instance.haveFile(onlineInfo.icon_url, true)==false){
						_countOnLineTargetImage++;
						Debug.Log ("开始下载图片");
						XQGameOnLineImage.startLoad (serverImageFolder, onlineInfo.icon_url);
					}
					break;
				}
			}
			if (!isFindSame) {
				_countOnLineTargetImage++;
				Debug.Log ("开始下载图片");
				XQGameOnLineImage.startLoad (serverImageFolder, onlineInfo.icon_url);
			}
		}
		
		Debug.Log ("_countOnLineTargetImage = " + _countOnLineTargetImage);
		// Example: of three online entries, one unchanged with its icon present, one re-versioned
		// and one new, the counter ends at 2. When it is 0, the XML is saved and the list reloaded
		// at once.
		if (_countOnLineTargetImage == 0) {
			XQGameOnLineXML.instance.saveXML ();
			ReloadGameList ();
		}
	}


	public void callback_downloadOnLineImage ()
	{
		// Only the call that brings the pending count to zero saves and reloads.
		_countOnLineTargetImage--;
		if (_countOnLineTargetImage == 0) {
			Debug.Log ("下载完成");
			//下载图片结束 保存文件 重新刷新列表
			XQGameOnLineXML.instance.saveXML ();
			ReloadGameList ();
		}
	}


	void ReloadGameList ()
	{
		//重新读 本地XML
		loadLocalData ();
		_count = 0;
		_countTemp = 0;
		_localGameArray.Clear ();
		_loaclGameArray_XML.Clear ();
		// _isLocalXMLFinish stays true but the online flag is cleared, so the reload's local pass
		// does not start another comparison and download round.
		_isOnLineXMLFinish = false;
	}
	
}
