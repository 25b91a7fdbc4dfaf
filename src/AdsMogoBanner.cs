/*
 * Shows and hides a banner ad through one component that stays alive across scenes and sends named
 * calls to Android through AndroidHandle. initBanner must run first; until it does, showBanner and
 * hideBanner do nothing.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AdsMogoBanner:MonoBehaviour
{
    private bool _init;

    #region OC + U3d
    [DllImport("__Internal")]
    private static extern void _moveIntoGamePos();

    [DllImport("__Internal")]
    private static extern void _moveOutGamePos();

    [DllImport("__Internal")]
    private static extern void _initBanner();

    [DllImport("__Internal")]
    private static extern void _showBanner();

    [DllImport("__Internal")]
    private static extern void _hideBanner();

    [DllImport("__Internal")]
    private static extern void _openRecommendView();
    #endregion

    #region static property
    public static AdsMogoBanner instance
    {
        get 
        {
            if (_instance == null)
            {
                // Creates a GameObject with this component on first access; its Awake then also
                // sets _instance and keeps the object across scene loads.
                _instance=new GameObject("AdsMogoBanner").AddComponent<AdsMogoBanner>();
            }
            return _instance;
        }
    }
    private static AdsMogoBanner _instance;
    #endregion
    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// 广告平台小横幅初始化 
    /// </summary>
    public void initBanner()
    {
        // Init runs once: _init is set even when ads are removed, so a second call never repeats
        // the native init.
        if (_init)
        {
            return;
        }

        if (GameSave.instance.removeAds)
        {
        }
        else
        {
            AndroidHandle.Call("AD_initBanner");            
        }
        _init = true;
    }
    public void showBanner()
    {
        if (!_init)
        {
            return;
        }

        if (GameSave.instance.removeAds)
        {
            return;
        }
        // Showing also needs the UMBanner switch from PluginSave, and a save with ads removed is
        // turned away before that check.
        if (!PluginSave.instance.UMBanner)
        {
            return;
        }
        AndroidHandle.Call("AD_showBanner");
       
    }
    public void hideBanner()
    {
        if (!_init)
        {
            return;
        }

        // Hiding skips the removeAds and UMBanner checks, so it is sent whenever init has run.
        AndroidHandle.Call("AD_hideBanner");
    }
   

}
