/*
 * Opens interstitial ads through a single component that lives across scenes and sends named calls
 * to Android through AndroidHandle, but only after initInsert has run.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AdsMogoInsert : MonoBehaviour
{
    private bool _init;

    #region OC + U3d

    [DllImport("__Internal")]
    private static extern void _initInsert();

    [DllImport("__Internal")]
    private static extern void _openInsert();
    #endregion
    #region static property
    public static AdsMogoInsert instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("AdsMogoInsert").AddComponent<AdsMogoInsert>();
            }
            return _instance;
        }
    }
    private static AdsMogoInsert _instance;
    #endregion
    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// 广告平台插屏 初始化 
    /// </summary>
    public void initInsert()
    {
        if (_init)
        {
            return;
        }
        // With ads removed, the native init is skipped but _init is still set, so openInsert later
        // stops at its removeAds check.
        if (GameSave.instance.removeAds)
        {
        }
        else
        {
            AndroidHandle.Call("AD_initInsert");
        }
        _init = true;
    }
    public void openInsert()
    {
        if (!_init)
        {
            return;
        }

        if (GameSave.instance.removeAds)
        {
            return;
        }

        // The interstitial opens only when the UMInsert switch in PluginSave is on.
        if (PluginSave.instance.UMInsert)
        {
            AndroidHandle.Call("AD_showInsert");
        }
    }
    private void closeInsert_callback() { }

  
}
