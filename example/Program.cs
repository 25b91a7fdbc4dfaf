using System;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project example -- DATA_FOLDER [RECOMMEND_URL]`. It does the engine's part:
/// builds the scenes in code, runs the frames and takes one typed command a line (see Host).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Game.Start(args.Length > 0 ? args[0] : "data", args.Length > 1 ? args[1] : null);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string answer = Host.Execute(line);
			if (answer == null) break;
			if (answer.Length > 0) Console.WriteLine(answer);
		}
		PlayerPrefs.Save();
		return 0;
	}
}

public static class Game
{
	/// <summary>Where the recommended games come from when no address is given: this machine.</summary>
	public const string LocalRecommendUrl = "http://127.0.0.1:8000/";

	/// <summary>Sets the stand-in going, registers the scenes in build order and loads MainScene.</summary>
	public static void Start(string dataPath, string recommendUrl)
	{
		EngineHost.Reset(System.IO.Path.GetFullPath(dataPath));
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1920;
		Screen.height = 1080;
		XQGameOnLineXML.URL = string.IsNullOrEmpty(recommendUrl) ? LocalRecommendUrl : recommendUrl.TrimEnd('/') + "/";
		EngineHost.ClearScenes();
		EngineHost.RegisterScene("MainScene", MainScene.Build);
		EngineHost.RegisterScene("LoadingScene", () => Build.Obj("LoadingScene").AddComponent<LoadingScene>());
		for (int n = 1; n <= 30; n++)
		{
			int number = n;
			EngineHost.RegisterScene("level" + n, () => LevelScene.Build(number));
		}
		EngineHost.RegisterScene("level5_smallcar", () => LevelScene.Build(5));
		EngineHost.LoadScene("MainScene");
		EngineHost.Frame();
	}
}
