/*
 * Plays levels through scripted input and checks what follows a crash: the crash sound and
 * vibration, which pop-up comes to the centre, the replay model that walks back over the recorded
 * drive, resuming from the replay, paid and ad-based rewinds, retry and menu, a defeat zone, and a
 * truck whose trailer is recorded and rebuilt. Each test starts a level with Play, steers with Do,
 * lets time pass with Wait, then reads state through the LevelTest helpers. CrashAfterADrive lays
 * down a known path, so replay positions can be compared with the fixed points Start0, A, B and
 * Obstacle.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameStateManager.GameState;

public class CrashTests : LevelTest
{
	/// <summary>
	/// Points the car is steered to; replay and car positions are compared with them through
	/// Vector3 equality, which allows only a squared distance below about 1e-10, so they must match
	/// almost exactly.
	/// </summary>
	static readonly Vector3 Start0 = Vector3.zero, A = new Vector3(5, 0, 4), B = new Vector3(10, 0, 7), Obstacle = new Vector3(15, 0, 10);

	/// <summary>Drives to A, then B, a second at each, then into the obstacle: frames at four places.</summary>
	private int CrashAfterADrive()
	{
		Wait(1);
		Do("move 5 4");
		Wait(1);
		Do("move 10 7");
		Wait(1);
		// Cleared just before the last move, so later Printed checks only see output from the
		// crash onward.
		ClearPrinted();
		Do("move 15 10");
		Wait(0.4f);
		// The total frame count at the crash; the resume test compares the count after rewinding
		// and resuming against it.
		return Player.Instance().Replay.CurrentTotalFrame();
	}

	/// <summary>
	/// The replay buttons act while held, so the hold time sets how far the replay moves: 0.2 s
	/// reaches B, 4 s reaches the start.
	/// </summary>
	private void Hold(string button, float seconds)
	{
		Do("press GameRePlayLayer/" + button);
		Wait(seconds);
		Do("release GameRePlayLayer/" + button);
	}

	/// <summary>
	/// Width of the filled part of the slider: 480 at the crash frame, so halfway is 240.
	/// </summary>
	private int Bar() { return Get<UISprite>("GameRePlayLayer/Slider/SliderFull").width; }

	[Fact]
	public void CrashWithRewind_ShowsTheReplay_PreAndNextWalkIt_TheThumbJumps()
	{
		Play(0, GameMode.Kids);
		CrashAfterADrive();
		Assert.True(Printed("sound: Crash"));
		Assert.True(Printed("vibrate"));
		Assert.Equal(State.Crash, State);
		Assert.Equal(PlayerState.Replay, GameConfig.PlayerState);
		Assert.True(AtCentre("GameRePlayLayer"));
		Assert.Null(Car());
		Transform model = Model().transform;
		Assert.Equal(Obstacle, model.position);
		// At the crash the replay stands on its last frame, so the bar is full.
		Assert.Equal(480, Bar());

		Hold("ButtonPre", 0.2f);
		Assert.Equal(B, model.position);
		Assert.True(Bar() < 480);
		Assert.True(Get<UISlider>("GameRePlayLayer/Slider").value < 1f);
		// A long hold runs back past A to the first frame, where the bar is almost empty.
		Hold("ButtonPre", 4);
		Assert.Equal(Start0, model.position);
		Assert.True(Bar() < 5);
		Hold("ButtonNext", 1.5f);
		Assert.Equal(A, model.position);

		Do("drag GameRePlayLayer/Slider/SliderThumb 1");
		Wait(1);
		Assert.Equal(Obstacle, model.position);
		Do("drag GameRePlayLayer/Slider/SliderThumb 0.5");
		Wait(1);
		Assert.Equal(A, model.position);
		// Dragging to 0.5 should give half of 480, that is 240; the range allows 4 either side.
		Assert.InRange(Bar(), 236, 244);
	}

	[Fact]
	public void Resume_RebuildsTheCarWhereTheReplayStands_AndProtectsItForFiveSeconds()
	{
		Play(0, GameMode.Kids);
		int frames = CrashAfterADrive();
		Hold("ButtonPre", 0.2f);
		ClearPrinted();
		Do("click GameRePlayLayer/ButtonResume");
		Assert.True(Printed("sound: ReLive"));
		// The 0.2 s rewind left the replay 12 frames short of the crash, and the count after
		// Resume must equal that.
		Assert.Equal(frames - 12, Player.Instance().Replay.CurrentTotalFrame());
		Assert.Equal(B, Player.Instance().Replay.GetTheLastFrameInformation().carPosition);
		Wait(0.5f);
		Assert.Equal(B, Car().transform.position);
		Assert.Null(Model());
		Assert.Equal(State.Playing, State);
		Assert.Equal(PlayerState.Play, GameConfig.PlayerState);
		Assert.False(AtCentre("GameRePlayLayer"));
		Assert.True(Active("LayerProtection"));

		// Within the protection window, driving into the obstacle does not crash.
		Do("move 15 10");
		Wait(1);
		Assert.Equal(State.Playing, State);
		Assert.False(Printed("sound: Crash"));
		Do("move 10 7");
		// 0.5 + 1 + 4 s have passed since Resume, beyond the five seconds of protection, so the
		// next hit crashes.
		Wait(4);
		Assert.False(Active("LayerProtection"));
		Do("move 15 10");
		Wait(0.5f);
		Assert.Equal(State.Crash, State);
		Assert.True(AtCentre("GameRePlayLayer"));
	}

	[Fact]
	public void CrashRules_FunOrBoughtRewindReplays_BabyIgnores()
	{
		Play(0, GameMode.Fun);
		CrashAfterADrive();
		Assert.True(AtCentre("GameRePlayLayer"));

		// A bought rewind gives Normal mode the replay too; the flag is cleared again before the
		// Baby run so that run is checked without it.
		GameSave.instance.rewindTime = true;
		Play(0, GameMode.Normal);
		CrashAfterADrive();
		Assert.True(AtCentre("GameRePlayLayer"));

		GameSave.instance.rewindTime = false;
		Play(0, GameMode.Baby);
		CrashAfterADrive();
		Assert.Equal(State.Playing, State);
		Assert.False(Printed("sound: Crash"));
		Assert.NotNull(Car());
	}

	[Fact]
	public void CrashWithoutRewind_CrashPopUpOverTheReplay_PaidRewindGoesToTheReplayPopUp()
	{
		Play();
		CrashAfterADrive();
		Assert.True(Printed("sound: Crash"));
		Assert.True(AtCentre("GameCrashLayer"));
		Assert.Equal(PlayerState.Replay, GameConfig.PlayerState);
		Assert.Equal(Obstacle, Model().transform.position);
		// Without a watched ad the relive button stays hidden.
		Assert.False(Active("GameCrashLayer/ButtonRelive"));
		Do("click GameCrashLayer/ButtonRewind");
		Assert.True(Printed("android: Pay_payGold(0)"));
		Wait(0.5f);
		// Paying alone does not leave the crash pop-up; it takes the success callback below.
		Assert.True(AtCentre("GameCrashLayer"));
		// Stands in for the Android side reporting a successful payment for item 0.
		Android("PayManager", "payScuccess_callback_android", "0");
		Wait(0.5f);
		Assert.True(AtCentre("GameRePlayLayer"));
		Assert.True(GameSave.instance.rewindTime);
		Hold("ButtonPre", 0.2f);
		Assert.Equal(B, Model().transform.position);
	}

	[Fact]
	public void CrashPopUp_AWatchedReliveAdGoesToTheReplayPopUp()
	{
		// Reports an ad as available before the level starts, so the crash pop-up shows the relive
		// button.
		Android("AdsmogoMedia", "callback_Have", "1");
		Play();
		CrashAfterADrive();
		Assert.True(Active("GameCrashLayer/ButtonRelive"));
		Do("click GameCrashLayer/ButtonRelive");
		Assert.True(Printed("android: AD_playMedia_Relive()"));
		Android("AdsmogoMedia", "callback_Finish", "1");
		Wait(0.5f);
		Assert.True(AtCentre("GameRePlayLayer"));
	}

	[Fact]
	public void CrashPopUp_RetryReloadsTheLevel_MenuGoesHome()
	{
		Play();
		CrashAfterADrive();
		Do("click GameCrashLayer/ButtonRetry");
		Wait(0.1f);
		// The failed level is reported before the scene reloads.
		Assert.True(Printed("android: UM_failLevel(Normal_SmallCar_0)"));
		Assert.Equal("level1", Application.loadedLevelName);
		Wait(3.3f);
		Assert.Equal(State.Playing, State);
		Assert.Equal(Start0, Car().transform.position);
		CrashAfterADrive();
		Do("click GameCrashLayer/ButtonMenu");
		Wait(0.1f);
		Assert.True(Printed("android: UM_failLevel(Normal_SmallCar_0)"));
		Assert.Equal("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void DefeatZone_FailsTheLevel_WithTheReplayRunning()
	{
		Play();
		ClearPrinted();
		Do("move -15 10");
		Wait(0.5f);
		Assert.Equal(State.Crash, State);
		Assert.True(Printed("sound: GameOver"));
		Assert.True(Printed("vibrate"));
		Assert.True(AtCentre("GameFinishLayer"));
		Assert.Equal("Title_Failed", Get<UISprite>("GameFinishLayer/SpriteTitle").spriteName);
		Assert.False(Active("GameFinishLayer/ObjResult"));
		Assert.False(Active("GameFinishLayer/ButtonNext"));
		Assert.Equal(PlayerState.Replay, GameConfig.PlayerState);
		Assert.Equal(new Vector3(-15, 0, 10), Model().transform.position);
		// The failed run must not mark level 0 of Normal small car as passed.
		Assert.NotEqual(GameSave.LevelState.Pass, GameSave.instance.getLevelData(GameMode.Normal, CarMode.SmallCar, 0).nLevelState);
	}

	[Fact]
	public void TruckLevel_TruckAndTrailerAreRecordedReplayedAndRebuilt()
	{
		Play(0, GameMode.Kids, CarMode.Truck);
		Assert.Equal("level21", Application.loadedLevelName);
		Do("move 0 5 30");
		Transform trailer = EngineHost.Objects.First(o => o.name == "Trailer").transform;
		// The trailer pose after the first move, before the crash, is what both the replay model
		// and the rebuilt trailer must show.
		Vector3 trailerAt = trailer.position;
		Quaternion trailerTurn = trailer.rotation;
		Wait(1);
		Do("move 15 10 0");
		Wait(0.4f);
		Assert.True(AtCentre("GameRePlayLayer"));
		Transform truckModel = Model("Truck").transform, trailerModel = Model("Trailer").transform;
		Assert.NotNull(truckModel.GetComponent<PlayerCarMode>());
		Assert.NotNull(trailerModel.GetComponent<PlayerTrailerMode>());
		// A short rewind takes both models back to the pose recorded after the first move.
		Hold("ButtonPre", 0.1f);
		Assert.Equal(new Vector3(0, 0, 5), truckModel.position);
		Assert.Equal(trailerAt, trailerModel.position);
		Assert.Equal(trailerTurn, trailerModel.rotation);

		Do("click GameRePlayLayer/ButtonResume");
		Wait(0.1f);
		Assert.Equal(new Vector3(0, 0, 5), Car().transform.position);
		// Single asserts there is exactly one trailer after Resume, and it must carry a collision
		// component.
		GameObject newTrailer = EngineHost.Objects.Single(o => o.name == "Trailer");
		Assert.NotNull(newTrailer.GetComponent<PlayerCarCollision>());
		Assert.Equal(trailerAt, newTrailer.transform.position);
		Assert.Equal(trailerTurn, newTrailer.transform.rotation);
	}
}
