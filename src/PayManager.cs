/*
 * Handles in-app purchases between the game and the native Android side. OnPay runs init once if
 * needed and sends a numeric PayType through AndroidHandle. The result comes back as an index to
 * payScuccess_callback, either directly or as text through payScuccess_callback_android. That
 * callback saves the unlock in GameSave, refreshes whichever UI layer singletons exist, and
 * reports the price and item name to analytics. In the Windows editor, OnPay calls the success
 * callback itself, so purchases work without a device.
 */
using UnityEngine;
using System;

public class PayManager : MonoBehaviour
{
    /// <summary>
    /// Set once init has sent Pay_init, so the native init call is made at most once per
    /// PayManager.
    /// </summary>
    private bool _init;
    private static PayManager _instance;
    public static PayManager instance
    {
        get
        {
            // With no instance yet, a new GameObject gets the component; AddComponent runs Awake,
            // which also assigns _instance.
            if (_instance == null)
            {
                _instance = new GameObject("PayManager").AddComponent<PayManager>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        // The newest PayManager to wake replaces the stored one, and DontDestroyOnLoad keeps it
        // alive across scene loads.
        _instance = this;
        GameObject.DontDestroyOnLoad(this);
    }
    public void init()
    {
        if (_init)
        {
            return;
        }
        AndroidHandle.Call("Pay_init");
        _init = true;
    }

    /// <summary>
    /// These values go to the native side as ints and come back as the same ints. The callback and
    /// GoldPrice.m_GoldPrice both index by them, so their order matters. PayNUM is the count (7)
    /// and serves as the exclusive upper bound.
    /// </summary>
    public enum PayType
    {
        RewindTime,
        UnLockKids,
        UnLockFun,
        UnLockBaby,
        UnLockAllLevels,
        UnLockAll,
        RemoveAds,
        PayNUM,
    };
    public void OnPay(PayType type)
    {
        Debug.Log("OnPay:" + type);
        if (!_init)
        {
            init();
        }

        // RemoveAds is sold as UnLockAll: OnPay(RemoveAds) sends 5, not 6, so the callback runs
        // the UnLockAll branch.
        if (type == PayType.RemoveAds)
        {
            type = PayType.UnLockAll;
        }

        AndroidHandle.Call("Pay_payGold",(int)type);

        // Editor only: reports success right after the native call, using the same int that was
        // sent.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            payScuccess_callback((int)type);
        }
    }
    public void payScuccess_callback_android(string indexstr)
    {
        GUILog.instance.Log("indexstr = " + indexstr);
        // Convert.ToInt32 turns a null string into 0 and throws FormatException on non-numeric
        // text, so the native side must send the decimal PayType index.
        payScuccess_callback(Convert.ToInt32(indexstr));
    }

    public void payScuccess_callback(int index)
    {
        Debug.Log("payScuccess_callback: " + index);
        // Only 0 to 6 pass. Anything else returns before the enum cast and the GoldPrice lookup,
        // so it is not reported to analytics either.
        if (index >= (int)PayType.PayNUM || index < 0)
        {
            return;
        }
        // Each branch saves the purchase first, then refreshes the UI. Every layer instance is
        // null-checked, so screens with no instance are skipped.
        switch ((PayType)index)
        {
            case PayType.RewindTime:
                GameSave.instance.rewindTime = true;
                if (UpgateLayer.instance != null)
                {
                    UpgateLayer.instance.updateItems();
                }
                if (GameUpgateLayer.instance != null)
                {
                    GameUpgateLayer.instance.updateItems();
                }
                // If the purchase arrives while the game state is Crash and the crash screen
                // exists, that screen is told the unlock finished.
                if (GameStateManager.instance != null && GameStateManager.instance.gameState == GameStateManager.GameState.Crash && GameCrashLayer.instance != null) {
                    GameCrashLayer.instance.callback_FinishUnLock();
                }
                break;
            case PayType.UnLockKids:
                GameSave.instance.setUnLockMode(GameMode.Kids);
                if (UpgateLayer.instance != null)
                {
                    UpgateLayer.instance.updateItems();
                }
                if (ModeLayer.instance != null)
                {
                    ModeLayer.instance.updateItems();
                }
                if (GameUpgateLayer.instance != null) {
                    GameUpgateLayer.instance.updateItems();
                }
                break;
            case PayType.UnLockFun:
                GameSave.instance.setUnLockMode(GameMode.Fun);
                if (UpgateLayer.instance != null)
                {
                    UpgateLayer.instance.updateItems();
                }
                if (ModeLayer.instance != null)
                {
                    ModeLayer.instance.updateItems();
                }
                if (GameUpgateLayer.instance != null) {
                    GameUpgateLayer.instance.updateItems();
                }
                break;
            case PayType.UnLockBaby:
                GameSave.instance.setUnLockMode(GameMode.Baby);
                if (UpgateLayer.instance != null)
                {
                    UpgateLayer.instance.updateItems();
                }
                if (ModeLayer.instance != null)
                {
                    ModeLayer.instance.updateItems();
                }
                if (GameUpgateLayer.instance != null) {
                    GameUpgateLayer.instance.updateItems();
                }
                break;
            case PayType.UnLockAllLevels:
                GameSave.instance.setUnLockAllLevels();
                if (GameUnLockLayer.instance != null) {
                    GameUnLockLayer.instance.callback_FinishMedia();
                }
                if (UnLockLayer.instance != null)
                {
                    UnLockLayer.instance.callback_FinishMedia();
                }
                break;
            // Besides the upgrade screens, the mode screen switches its locks through LockToUnLock
            // and both level lists redraw all levels.
            case PayType.UnLockAll:
                GameSave.instance.setUnLockAll();
                if (UpgateLayer.instance != null)
                {
                    UpgateLayer.instance.updateItems();
                }
                if (ModeLayer.instance != null)
                {
                    ModeLayer.instance.LockToUnLock();
                }
                if (GameUpgateLayer.instance != null) {
                    GameUpgateLayer.instance.updateItems();
                }
                if (LevelLayer.instance != null)
                {
                    LevelLayer.instance.updateAllLevels();
                }
                if (GameLevelLayer.instance != null) {
                    GameLevelLayer.instance.updateAllLevels();
                }
                break;
            case PayType.RemoveAds:
                GameSave.instance.removeAds = true;
                if (UpgateLayer.instance != null)
                {
                    UpgateLayer.instance.updateItems();
                }
                if (GameUpgateLayer.instance != null) {
                    GameUpgateLayer.instance.updateItems();
                }
                break;
        }
        // The same index picks the price and the item name, e.g. index 5 reports
        // GoldPrice.m_GoldPrice[5] and "UnLockAll".
        UMengMobclick.instance.GameAnalytics_Pay(GoldPrice.m_GoldPrice[index],1);
        UMengMobclick.instance.GameAnalytics_Buy((string.Empty+(PayType)index), 1, 1);
    }
    public void OnRestore()
    {

    }

    /// <summary>
    /// Null, empty and "0" ids are ignored. Any other id is stored under the PlayerPrefs key
    /// "UserID" and shown by MainLayerUserID if that screen exists.
    /// </summary>
    private void initsuccess_callback(string userid)
    {
        if (string.IsNullOrEmpty(userid))
        {
            return;
        }
        if (userid.Equals("0"))
        {
            return;
        }

        PlayerPrefs.SetString("UserID", userid);
        if (MainLayerUserID.instance != null) {
            MainLayerUserID.instance.UpdateUserID();
        }
    }
}
