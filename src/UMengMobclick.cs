/*
 * Sends analytics calls to the Android side through AndroidHandle.Call, each under a fixed method
 * name. The instance property creates a GameObject holding the component on first use, and Awake
 * makes any instance the shared one and keeps it across scene loads.
 */
using UnityEngine;

/// <summary>
/// Analytics wrapper: each call goes to the Android side. Levels are reported as mode_car_level.
/// </summary>
public class UMengMobclick : MonoBehaviour
{
    private static UMengMobclick _instance;
    public static UMengMobclick instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("UMengMobclick").AddComponent<UMengMobclick>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        // A second instance that wakes later replaces the static reference.
        _instance = this;
        GameObject.DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Joins the enum names and the level with underscores, so a mode named A, car B and level 3
    /// give A_B_3.
    /// </summary>
    private static string levelString(GameMode gameMode, CarMode carMode, int level)
    {
        return gameMode + "_" + carMode + "_" + level;
    }

    public void GameAnalytics_StartLevel(GameMode gameMode, CarMode carMode, int level)
    {
        AndroidHandle.Call("UM_startLevel", levelString(gameMode, carMode, level));
    }

    public void GameAnalytics_FinishLevel(GameMode gameMode, CarMode carMode, int level)
    {
        AndroidHandle.Call("UM_finishLevel", levelString(gameMode, carMode, level));
    }

    public void GameAnalytics_FailLevel(GameMode gameMode, CarMode carMode, int level)
    {
        AndroidHandle.Call("UM_failLevel", levelString(gameMode, carMode, level));
    }

    public void GameAnalytics_Pay(float cash, int source)
    {
        AndroidHandle.Call("UM_pay", cash, source);
    }

    public void GameAnalytics_Buy(string item, int amount, int price)
    {
        AndroidHandle.Call("UM_buy", item, amount, price);
    }

    public void onEvent(string eventId, string label)
    {
        AndroidHandle.Call("UM_onEvent", eventId, label);
    }
}
