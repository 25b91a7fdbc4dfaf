/*
 * Downloads the recommendation config XML on a persistent singleton and parses it with
 * XQGameXMLParser. The resulting ArrayList goes to XQGameRecommendData; an error or a short reply
 * sends an empty list instead. The response stays in the www field, so saveXML can later write the
 * same bytes to the cache folder and destroy the object. saveXML therefore needs a finished
 * download first.
 */
using UnityEngine;
using System.Collections;

public class XQGameOnLineXML : MonoBehaviour
{
    public static string URL = "http://203.0.113.10/";
    public const string PATH = "GameRecommend";
    private const string ConfigName = "GameRecommendConfig.xml";
    /// <summary>
    /// Shared by download and saveXML. It is null until startDownLoad runs, since StartCoroutine
    /// runs the coroutine up to its first yield at once.
    /// </summary>
    private WWW www;

    private static XQGameOnLineXML _instance;
    private int count = 0;

    public static XQGameOnLineXML instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("XQGameOnLineXML").AddComponent<XQGameOnLineXML>();
                GameObject.DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }


    public void startDownLoad()
    {
        StartCoroutine(download());
    }
    IEnumerator download()
    {
        // The full request is URL + "GameRecommend_CN/GameRecommendConfig.xml", so URL must end
        // with a slash.
        string path = URL+"GameRecommend_CN" + "/" + ConfigName;
        
        Debug.Log("download Path = "+path);
        www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("Loading error : " + www.url + "\n" + www.error);
            XQGameRecommendData.instance.callback_downloadOnLineXML(new ArrayList());
        }
        else
        {
            Debug.LogError("Loading Finish : " + www.url + "\n  www.bytes.Length = " + www.bytes.Length);
            // A reply of 100 bytes or fewer counts as empty and sends an empty list.
            if (www.bytes.Length > 100)
            {
                XQGameXMLParser xmlParser = new XQGameXMLParser();
                XQGameRecommendData.instance.callback_downloadOnLineXML(xmlParser.parseConfigWithBytes(www.bytes));

            }
            else {
                XQGameRecommendData.instance.callback_downloadOnLineXML(new ArrayList());
            }
        }
    }
    public void saveXML()
    {
        Debug.Log("saveXML --- " + count++);
        if (www.error != null)
        {

        }
        else
        {
            if (www.bytes.Length > 100)
            {
                // Saved without the ".bytes" suffix, as GameRecommendConfig.xml in the cache
                // folder.
                XQGameFileController.instance.createFile(ConfigName, www.bytes,false);


            }

        }
        // Afterwards Unity's == null on the destroyed _instance is true, so the next access to
        // instance builds a new object.
        DestroyObject(gameObject);
    }
}
