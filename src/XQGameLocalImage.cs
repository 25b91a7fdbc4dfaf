/*
 * Loads one recommended game's cached icon from disk on a temporary GameObject. startLoad creates
 * that object and copies the given GameInfo, and the loadIcon coroutine reads the icon file. The
 * result goes to XQGameRecommendData, and then the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class XQGameLocalImage : MonoBehaviour
{
    private XQGameXMLParser.GameInfo _GameInfo;

    public static void startLoad(XQGameXMLParser.GameInfo gameInfo)
    {
        XQGameLocalImage _loadImage = new GameObject("XQGameLocalImage").AddComponent<XQGameLocalImage>();
        GameObject.DontDestroyOnLoad(_loadImage.gameObject);
        _loadImage.loadLocalImages(gameInfo);
    }
    public void loadLocalImages(XQGameXMLParser.GameInfo gameInfo)
    {
        // The fields are copied into a new GameInfo, so setting icon_tex does not change the
        // caller's object.
        _GameInfo = new XQGameXMLParser.GameInfo();
        _GameInfo.appid_ipad = gameInfo.appid_ipad;
        _GameInfo.appid_iphone = gameInfo.appid_iphone;
        _GameInfo.c_name = gameInfo.c_name;
        _GameInfo.icon_url = gameInfo.icon_url;
        _GameInfo.url_android = gameInfo.url_android;
        _GameInfo.c_version = gameInfo.c_version;

        StartCoroutine(loadIcon());
    }
    System.Collections.IEnumerator loadIcon()
    {
        // icon_url serves as the cache file name, and loadFile appends ".bytes". A name outside
        // the cache folder throws here, before any callback.
        WWW www = XQGameFileController.instance.loadFile(_GameInfo.icon_url);
        yield return www;
        // On error icon_tex stays unset, but the finish callback below still runs.
        if (www.error != null)
        {
            
        }
        else
        {
            _GameInfo.icon_tex = www.texture;
        }
        XQGameRecommendData.instance.callback_loadLocalImageFinish(_GameInfo);
        DestroyObject(gameObject);
    }
}
