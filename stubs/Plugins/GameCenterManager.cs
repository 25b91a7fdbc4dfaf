// Stands in for the Game Center plug-in's GameCenterManager: records the reported scores and prints each call.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterManager : MonoBehaviour {
	public static List<AchievementTemplate> achievements = new List<AchievementTemplate>();
	// Leaderboard id -> last reported score.
	public static Dictionary<string, int> scores = new Dictionary<string, int>();

	public static void reportScore(int score, string leaderboardId){
		scores[leaderboardId] = score;
		EngineHost.Print("gamecenter: " + leaderboardId + " " + score);
	}

	public static void showLeaderBoard(string leaderboardId){
		EngineHost.Print("gamecenter: show leaderboard " + leaderboardId);
	}

	public static void showAchievements(){
		EngineHost.Print("gamecenter: show achievements");
	}

	public static void submitAchievement(float percent, string achievementId, bool isCompleteNotification){
		EngineHost.Print("gamecenter: achievement " + achievementId + " " + percent);
	}

	public static void resetAchievements(){
		EngineHost.Print("gamecenter: reset achievements");
	}
}
