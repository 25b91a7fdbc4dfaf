/// <summary>
/// Build indices of the scenes, compared with Application.loadedLevel.
/// </summary>
public enum LevelNum
{
	ChoosingMode = 0,
	LoadingScene = 1,
}
