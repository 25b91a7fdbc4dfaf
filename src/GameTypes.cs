/// <summary>
/// Declares plain enums for camera, car, control, player, sound, view and baluster states, plus
/// small structs that hold either value fields or string-key constants. Nothing here has behaviour
/// of its own.
/// </summary>
public enum AutoMaticState
{
	Forword = 0,
	Back = 1,
	NULL = 2,
}

public struct BalusterInfo
{
	public float rotationX;
	public BalusterState balusterState;
}

public enum BalusterState
{
	Open = 0,
	Close = 1,
	Wait = 2,
}

public enum CameraMode
{
	FOLLOW = 0,
	CAR_IN = 1,
}

public enum CarInMirrorCameraState
{
	In = 0,
	Out = 1,
	Wait = 2,
}

public enum CarMode
{
	SmallCar = 0,
	Limousine = 1,
	Truck = 2,
	/// <summary>
	/// ModeNUM equals the number of car modes listed before it, so it is a count and not a mode.
	/// </summary>
	ModeNUM = 3,
}

public enum EffectLevel
{
	Fast = 0,
	Simple = 1,
	Good = 2,
}

public enum GameCenterScore
{
	Score = 0,
	Stars = 1,
}

public enum GameMode
{
	Normal = 0,
	Kids = 1,
	Fun = 2,
	Baby = 3,
	/// <summary>
	/// As with CarMode, ModeNUM is the count of the four game modes above it.
	/// </summary>
	ModeNUM = 4,
}

public enum MusicEnum
{
	Menu = 0,
	Length = 1,
}

public enum PathPointState
{
	ShowAndDisabled = 0,
	ShowAndEnabled = 1,
	Hidden = 2,
}

public enum PlayerControlDirection
{
	LEFT = 0,
	RIGHT = 1,
}

public enum PlayerControlMode
{
	BUTTONS = 0,
	TILT = 1,
	WHEEL = 2,
}

public enum PlayerState
{
	Play = 0,
	Replay = 1,
	Pause = 2,
}

public struct PluginData
{
	public int nUMBanner;
	public int nUMInsert;
}

public struct PluginDataKey
{
	/// <summary>
	/// These are compile-time constants, so the struct has no instance data of its own.
	/// </summary>
	public const string nKeyUMBanner = "UMBanner";
	public const string nKeyUMInsert = "UMInsert";
}

public enum ShadowVolumeBackend
{
	StencilBuffer = 0,
	StencilBufferNoTwoSided = 1,
	AlphaChannel = 2,
	AlphaChannelNoBlendOp = 3,
}

public enum SoundEnum
{
	Gears = 0,
	CarHorns = 1,
	LevelUp = 2,
	GameOver = 3,
	TeachIn = 4,
	TeachOut = 5,
	Engine = 6,
	Crash = 7,
	ScoreCur = 8,
	ScoreBest = 9,
	Button = 10,
	ReLive = 11,
	Star = 12,
	Score = 13,
	/// <summary>
	/// Length is 14, the number of sounds above it, so valid sound indices run from 0 to 13.
	/// </summary>
	Length = 14,
}

public enum SteerDirection
{
	Left = 0,
	Right = 1,
}

public struct UMengKey
{
	public const string nKeyMediaUnLock = "MediaUnLock";
	public const string nKeyMediaRelive = "MediaRelive";
}

public struct UmengPluginsKey
{
	public const string nKeyAdsmogoInsert = "adsmogoInsert";
	public const string nKeyAdsmogoBanner = "adsmogoBanner";
}

public enum ViewState
{
	LEFT = 0,
	RIGHT = 1,
	FORWARD = 2,
	REAR = 3,
	TOP = 4,
	CARIN = 5,
	FREE = 6,
}

public enum WheelPos
{
	FRONT_LEFT = 0,
	FRONT_RIGHT = 1,
	REAR_LEFT = 2,
	REAR_RIGHT = 3,
}
