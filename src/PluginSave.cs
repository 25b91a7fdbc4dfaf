/*
 * Keeps two ad switches, banner and insert, stored in PlayerPrefs as 1 or 0. The private
 * constructor runs on first access to instance. It loads both flags, defaulting to 1 when unset,
 * and starts the matching ad components. The property setters write through to PlayerPrefs and
 * save at once.
 */
using UnityEngine;

public  class PluginSave
{
    private PluginData mPluginData;
    private static PluginSave _instance;
    private PluginSave()
    {
        mPluginData = new PluginData();
        loadGameData();
    }
    public static PluginSave instance
    {
        get {
            if (_instance == null)
            {
                _instance = new PluginSave();
            }
            return _instance;
        }
    }
    void loadGameData()
    {

        mPluginData.nUMBanner = PlayerPrefs.GetInt(PluginDataKey.nKeyUMBanner, 1);
        mPluginData.nUMInsert = PlayerPrefs.GetInt(PluginDataKey.nKeyUMInsert, 1);

        // Ad components start only here, at load time. Changing UMInsert or UMBanner later only
        // stores the flag; it does not start or stop them.
        if (mPluginData.nUMInsert==1) {
            AdsMogoInsert.instance.initInsert();
        }
        if (mPluginData.nUMBanner == 1)
        {
            AdsMogoBanner.instance.initBanner();
        }
        // The media component is started whatever the two flags say.
        AdsmogoMedia.instance.initMedia();
    }
    public bool UMBanner 
    {
        get { return mPluginData.nUMBanner == 1; }
        set {
            mPluginData.nUMBanner = value ? 1 : 0;
            PlayerPrefs.SetInt(PluginDataKey.nKeyUMBanner, mPluginData.nUMBanner);
            PlayerPrefs.Save();
        }
    }

    public bool UMInsert
    {
        get { return mPluginData.nUMInsert == 1; }
        set
        {
            mPluginData.nUMInsert = value ? 1 : 0;
            PlayerPrefs.SetInt(PluginDataKey.nKeyUMInsert, mPluginData.nUMInsert);
            PlayerPrefs.Save();
        }
    }
}
