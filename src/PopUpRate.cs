/*
 * Singleton that opens a store page for rating and forwards a recommend request, with iPhone and
 * iPad ids, to a natively linked function.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class PopUpRate : MonoBehaviour
{
    /// <summary>
    /// "__Internal" resolves these functions against native code statically linked into the player
    /// build.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _openRateLink();
    
    [DllImport("__Internal")]
    private static extern void _openRecommendLink(string iphoneID, string ipadID);

    private int _RateCount;

    private static PopUpRate _instance;
    public static PopUpRate instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("PopUpRate").AddComponent<PopUpRate>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
        GameObject.DontDestroyOnLoad(this);
    }
   
    /// <summary>
    /// Opens a fixed store page through Application.OpenURL with the system handler.
    /// </summary>
    public void openRateLink()
    {
            Application.OpenURL("http://android.myapp.com/myapp/detail.htm?apkName=com.evvarix.parking3d");
    }

    public void openRecommendLink(string iphoneID, string ipadID)
    {
            _openRecommendLink(iphoneID, ipadID);
    }
}
