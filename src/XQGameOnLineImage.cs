/*
 * Downloads one image from path + name on a temporary GameObject. The raw bytes are saved in the
 * cache folder as name + ".bytes". XQGameRecommendData is then notified and the object destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class XQGameOnLineImage : MonoBehaviour
{
    private string _Name;
    private string _Path;
    public static void startLoad(string path, string name)
    {
        XQGameOnLineImage _loadImage = new GameObject("XQGameOnLineImage").AddComponent<XQGameOnLineImage>();
        GameObject.DontDestroyOnLoad(_loadImage.gameObject);
        _loadImage.downloadImage(path, name);
    }
    public void downloadImage(string path, string name)
    {
        _Name = name;
        _Path = path;
        StartCoroutine(loadImage());
    }
    IEnumerator loadImage()
    {
        Debug.Log("StartDownload:" + _Path + _Name);
        WWW www = new WWW(_Path + _Name);
        yield return www;
        if (www.error != null)
        {
            
        }
        else
        {
            // Replies of 100 bytes or fewer are not saved.
            if (www.bytes.Length > 100)
            {
                byte[] bytes = www.texture.EncodeToPNG();
                // The downloaded bytes are written unchanged. A name that resolves outside the
                // cache folder is logged and skipped by createFile.
                XQGameFileController.instance.createFile(_Name, www.bytes);
            }

        }
        // Runs after both success and failure.
        XQGameRecommendData.instance.callback_downloadOnLineImage();
        DestroyObject(gameObject);
    }
}
