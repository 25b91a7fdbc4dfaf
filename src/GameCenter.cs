/*
 * Forwards leaderboard scores and achievement progress to GameCenterManager, which Awake adds to
 * this persistent object. Leaderboard ids are built from a base id chosen by score category plus a
 * suffix chosen by game mode. showLeaderBoard opens the score board's combined "InTotal" variant.
 * The achievement list is empty, so any non-negative index makes submitAchievement return early.
 */
using UnityEngine;

public class GoldPrice
{
	/// <summary>
	/// Seven prices addressed by index; indexes outside 0 to 6 throw.
	/// </summary>
	public static float []m_GoldPrice = new float[7]{4.99f,4.99f,4.99f,4.99f,4.99f,15.99f,1.99f};
}

public class AchievementTemplate
{
	public string id;
	public float progress;
}

public class GameCenter : MonoBehaviour
{	
	private static GameCenter _instance;
	public static GameCenter instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("GameCenter").AddComponent<GameCenter>();
			}
			return _instance;
		}
	}
	
	private string[] nLeaderBoardIds;
	private string[] nAchievements;
	
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(this);
		gameObject.AddComponent<GameCenterManager>();
		
		// The array is indexed by casting GameCenterScore, so any score value needs a slot below
		// its length.
		nLeaderBoardIds = new string[2];

		nLeaderBoardIds[(int)GameCenterScore.Score] = "grp.Parking3DLimo.Score";
		nLeaderBoardIds[(int)GameCenterScore.Stars] = "grp.Parking3DLimo.Stars";

		nAchievements = new string[0];
	}
	
	void OnAchievementsLoaded() {
		foreach( AchievementTemplate achievement in GameCenterManager.achievements ) {
			Debug.Log( achievement.id + ":  " + achievement.progress );
		}
	}
	
	public void showLeaderBoard()
	{
		GameCenterManager.showLeaderBoard(modeToString(GameCenterScore.Score,GameMode.ModeNUM));
	}
	
	public void showAchievements()
	{
		GameCenterManager.showAchievements();
	}
	
	public void reportScore(int score,GameCenterScore scoreMode,GameMode gameMode)
	{
        // A category beyond the configured ids is ignored instead of indexing past the array.
        if (scoreMode >= (GameCenterScore)nLeaderBoardIds.Length)
            return;
        
        var id = modeToString(scoreMode, gameMode);
        GameCenterManager.reportScore(score,id);
    }
	
	private string modeToString(GameCenterScore scoreMode, GameMode gameMode)
	{
        var id = nLeaderBoardIds[(int)scoreMode];
		
		// For example, Stars with Kids yields the Stars base id plus "InKids". A mode missing from
		// the switch keeps the bare base id.
		switch (gameMode)
		{
		case GameMode.Normal:
			id += "InNormal";
			break;
			
		case GameMode.Kids:
			id += "InKids";
			break;
		case GameMode.Fun:
			id += "InFun";
			break;
		case GameMode.Baby:
			id += "InBaby";
			break;
		case GameMode.ModeNUM:
			id += "InTotal";
			break;
		}
		
		
		return id;
	}
	
	public void submitAchievement(float percent, int index)
	{
        // Converts a fraction to a percentage, so 0.25 becomes 25.
        percent *= 100;
		if(index >= nAchievements.Length)
			return;
		GameCenterManager.submitAchievement(percent, nAchievements[index], false);
	}
	
	public void submitAchievement(int index)
	{
		if(index >= nAchievements.Length)
			return;
		// Passes 1 unscaled, unlike the percent overload above.
		GameCenterManager.submitAchievement(1, nAchievements[index], false);
	}
	
	/// <summary>
	/// Progress is capped at the target. For example, 15 of 10 becomes 10/10 = 1, which the
	/// overload it calls turns into 100.
	/// </summary>
	public void submitAchievement(float curvalue,float tagvalue,int index)
	{
		if(curvalue>=tagvalue)
			curvalue = tagvalue;
		instance.submitAchievement(curvalue/tagvalue,index);
	}
	
	public void resetAchievements()
	{
		GameCenterManager.resetAchievements();
	}
}
