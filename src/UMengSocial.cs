/*
 * Singleton that passes a share message to the native Android side through AndroidHandle under the
 * call name UM_share.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class UMengSocial : MonoBehaviour
{
	private int nBind = 0;
    private int _RewardNum;

    private static UMengSocial _instance;
    public static UMengSocial instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("UMengSocial").AddComponent<UMengSocial>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        // Like the other singletons, the newest instance replaces the stored one and survives
        // scene loads.
        _instance = this;
        GameObject.DontDestroyOnLoad(this);
    }
    [DllImport("__Internal")]
    public static extern void _openShare(string message);
    public void openShare(string message)
    {
        
				AndroidHandle.Call ("UM_share",message);
        
    }
}
