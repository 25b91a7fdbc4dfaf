using UnityEngine;

public struct SceneName
{
	public const string nSplash = "SplashScene";
	public const string nMain = "MainScene";
	public const string nLoading = "LoadingScene";
    private const string nGame = "level";

    /// <summary>
    /// Scene is "level" + carMode*10 + index + 1. Example: carMode 1, index 2 gives "level13".
    /// </summary>
    public static string LevelName(CarMode carMode, int index)
    {
        // For index 4 with the small car, Kids and Baby modes load the "_smallcar" scene instead.
        if (index == 4 && carMode == CarMode.SmallCar)
        {
            if (GameConfig.GameMode == GameMode.Kids || GameConfig.GameMode == GameMode.Baby)
            {
                return nGame + ((int)carMode * 10 + index+1) + "_smallcar";//CRUILSE MAP 小车地图需要添加名字
            }
        }
        return nGame + ((int)carMode * 10 + index+1);
    }
}
