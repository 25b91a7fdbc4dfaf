/*
 * Drives whole levels through the shared GameTest fixture. LevelTest adds Play, which sets
 * GameConfig and loads a level as the level buttons do, small readers for state, labels, active
 * objects, the car and the replay model, and Park, which holds the car in the place until the
 * finish pop-up is centred. Each case starts on its own fresh data folder with launch-time
 * statics, and several call Start again to check what a relaunch reads back. The waits encode the
 * countdown, parking hold and slide times that the assertions rely on.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameStateManager.GameState;

/// <summary>A started game that can go straight into a level, as GameLevelButton does, and read it.</summary>
public abstract class LevelTest : GameTest
{
	/// <summary>Loads the level through LoadingScene and waits through the 3-2-1 countdown.</summary>
	protected void Play(int level = 0, GameMode mode = GameMode.Normal, CarMode car = CarMode.SmallCar)
	{
		// Set before the load, as the menu does on a level tap; GameTest restores launch values on
		// each Start, so they do not carry into other tests.
		GameConfig.GameMode = mode;
		GameConfig.CarMode = car;
		GameConfig.Level = level;
		// The tests see SmallCar level 0 load level1, SmallCar level 1 load level2 and Limousine
		// level 0 load level11.
		GameTools.LoadLevel(SceneName.LevelName(car, level));
		// 3.3 seconds covers the short WaitReady phase and the three one-second countdown steps
		// traced in the first LevelTests case.
		Wait(3.3f);
		Assert.Equal(State.Playing, State);
	}

	protected State State { get { return GameStateManager.instance.gameState; } }

	/// <summary>A pop-up or layer stands at the centre of the screen.</summary>
	protected bool AtCentre(string layer) { return Obj(layer).transform.localPosition.magnitude < 1f; }

	protected string Text(string path) { return Get<UILabel>(path).text; }

	/// <summary>
	/// activeInHierarchy, so an object counts as hidden when any parent is inactive, not only when
	/// its own flag is off.
	/// </summary>
	protected bool Active(string path) { return Obj(path).activeInHierarchy; }

	/// <summary>The driven car (or truck), or the replay model standing in for it.</summary>
	protected GameObject Car() { return EngineHost.Objects.FirstOrDefault(o => o.GetComponent<CarDynamics>() != null); }

	/// <summary>
	/// The default name is the replay model that replaces the driven car after a pass; the parking
	/// test expects it at (0, 0, 60) once Car() returns null.
	/// </summary>
	protected GameObject Model(string name = "CarMode(Clone)") { return EngineHost.Find(name, false); }

	/// <summary>Parks in the place and waits for the finish pop-up.</summary>
	protected void Park(float playFirst = 3f)
	{
		// These seconds of play add to the run's timer; Park(8) uses that to make a run slower
		// than a saved best.
		Wait(playFirst);
		// The parking test traces what follows: LevelUp about 2.3 seconds after arriving and the
		// pop-up centred by 3.8, inside the 4.5 waited here.
		Do("move 0 60");
		Wait(4.5f);
		Assert.True(AtCentre("GameFinishLayer"));
	}
}

public class LevelTests : LevelTest
{
	[Fact]
	public void EnteringALevel_ReadyCountdownThenPlayWithTheTimerRunning()
	{
		// The player's way in: car 0, mode 0, then the first level; the log is cleared just before
		// the tap so the engine sound checked below comes from entering the level.
		Wait(1); Do("click ObjCarMode0"); Wait(1); Do("click ModeItem0"); Wait(1);
		ClearPrinted();
		Do("click 00-AButton");
		// Two frames: LoadingScene on the first and level1 on the second.
		Wait(2 / 60f);
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(State.WaitReady, State);
		// Within half a second the ready phase ends: forward gear, engine sound, full volume,
		// countdown at 3 and pause disabled.
		Wait(0.5f);
		Assert.Equal(State.WaitToStart, State);
		Assert.Equal(AutoMaticState.Forword, PlayerControlConfig.playerInput.TargetGear);
		Assert.True(Printed("sound: Engine"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("3", Text("GameLayer/LabelCountDown"));
		Assert.False(Get<UIButton>("GameLayer/ButtonPause").isEnabled);
		Wait(1);
		Assert.Equal("2", Text("GameLayer/LabelCountDown"));
		Wait(1);
		Assert.Equal("1", Text("GameLayer/LabelCountDown"));
		// The timer stays at zero during the countdown; it reads minutes, seconds and hundredths,
		// so 1.5 seconds of play give 00:01: at the start.
		Assert.Equal("00:00:00", Text("GameLayerCountDown/LabelTime"));
		Wait(1);
		Assert.Equal(State.Playing, State);
		Assert.Equal(PlayerState.Play, GameConfig.PlayerState);
		Assert.False(Active("GameLayer/LabelCountDown"));
		Assert.True(Get<UIButton>("GameLayer/ButtonPause").isEnabled);
		Assert.True(Printed("android: UM_startLevel(Normal_SmallCar_0)"));
		Wait(1.5f);
		Assert.StartsWith("00:01:", Text("GameLayerCountDown/LabelTime"));
	}

	[Fact]
	public void ButtonControls_OnTheLeft_FeedTheInputWhileHeld()
	{
		// Fresh settings give the buttons set, placed left of centre (negative local x).
		Play();
		Assert.True(Active("ControlButtons"));
		Assert.False(Active("ControlTilt") || Active("ControlWheel"));
		Assert.True(Obj("ControlButtons").transform.localPosition.x < 0);
		PlayerInput input = PlayerControlConfig.playerInput;
		Do("press ButtonsGas");
		Assert.Equal(1f, input.ThrottleInput);
		Do("release ButtonsGas");
		Assert.Equal(0f, input.ThrottleInput);
		Do("press ButtonsBrake");
		Assert.Equal(1f, input.BrakeInput);
		Do("release ButtonsBrake");
		Assert.Equal(0f, input.BrakeInput);
		Do("press ButtonsLeft");
		Assert.Equal(-1f, input.SteerInput);
		Do("release ButtonsLeft");
		Do("press ButtonsRight");
		Assert.Equal(1f, input.SteerInput);
		Do("release ButtonsRight");
		Assert.Equal(0f, input.SteerInput);
	}

	[Fact]
	public void SavedTiltOnTheRight_ShowsTheTiltSetThere_TheDeviceSteers()
	{
		// Changed in memory, then Start relaunches on the same data folder so the level is played
		// as after a restart with tilt on the right.
		GameSave.instance.controlMode = PlayerControlMode.TILT;
		GameSave.instance.controlDirection = PlayerControlDirection.RIGHT;
		Start();
		Play();
		Assert.True(Active("ControlTilt"));
		Assert.False(Active("ControlButtons") || Active("ControlWheel"));
		Assert.True(Obj("ControlTilt").transform.localPosition.x > 0);
		Input.acceleration = new Vector3(-0.5f, 0, 0);
		Wait(0.1f);
		// No frame runs between this reset and the read, so the steer input still holds the -0.5
		// from the last frame.
		Input.acceleration = Vector3.zero;
		Assert.Equal(-0.5f, PlayerControlConfig.playerInput.SteerInput);
		Do("press TiltGas");
		Assert.Equal(1f, PlayerControlConfig.playerInput.ThrottleInput);
	}

	[Fact]
	public void ViewButton_GoesRoundTheViews_AndOnlyTheInsideViewHasMirrors()
	{
		Play();
		Transform camera = Obj("PlayerCamera(Clone)").transform;
		// The first click gives LEFT, and the trailing LEFT checks that CARIN wraps round to the
		// start.
		ViewState[] order = { ViewState.LEFT, ViewState.RIGHT, ViewState.FORWARD, ViewState.REAR, ViewState.TOP, ViewState.CARIN, ViewState.LEFT };
		foreach (ViewState view in order)
		{
			Do("click ButtonView");
			Wait(0.05f);
			Assert.Equal(view, Player.Instance().getFollowCameraViewState());
			Vector3 p = camera.position;
			switch (view)
			{
				case ViewState.LEFT: Assert.True(p.x < -5); break;
				case ViewState.RIGHT: Assert.True(p.x > 5); break;
				case ViewState.FORWARD: Assert.True(p.z > 5); break;
				case ViewState.REAR: Assert.True(p.z < -5); break;
				case ViewState.TOP: Assert.True(p.y > 20); break;
				// The inside view puts the camera exactly on CarInPoint, so equality is asserted,
				// not a threshold.
				case ViewState.CARIN: Assert.Equal(Obj("CarInPoint").transform.position, p); break;
			}
			// Mirror buttons are active only in CARIN; there the left mirror camera is on only
			// while its button is held, and the right one stays off.
			Assert.Equal(view == ViewState.CARIN, Active("ButtonMirrorLeft") && Active("ButtonMirrorRight"));
			if (view != ViewState.CARIN) continue;
			Camera mirror = Get<Camera>("LeftMirrorCamera");
			Assert.False(mirror.enabled);
			Do("press ButtonMirrorLeft");
			Assert.True(mirror.enabled);
			Assert.False(Get<Camera>("RightMirrorCamera").enabled);
			Do("release ButtonMirrorLeft");
			Assert.False(mirror.enabled);
		}
	}

	[Fact]
	public void GuidePath_TheGreenPointPassedHides_TheNextTurnsGreen_ARedOneDoesNothing()
	{
		Play();
		ClearPrinted();
		// z 30 reaches the red PathPoint2 first: it stays shown and red and TeachOut does not
		// play.
		Do("move 0 30");
		Wait(0.2f);
		Assert.Equal("RedDown", Get<Renderer>("PathPoint2/cubeDown").sharedMaterial.name);
		Assert.True(Get<Renderer>("PathPoint2/cubeDown").enabled);
		Assert.False(Printed("sound: TeachOut"));
		// Back at z 10 the green PathPoint0 is passed: both its cubes hide, PathPoint1 turns green
		// and TeachOut plays.
		Do("move 0 10");
		Wait(0.2f);
		Assert.False(Get<Renderer>("PathPoint0/cubeDown").enabled);
		Assert.False(Get<Renderer>("PathPoint0/cubeUV").enabled);
		Assert.Equal("GreenDown", Get<Renderer>("PathPoint1/cubeDown").sharedMaterial.name);
		Assert.Equal("RedDown", Get<Renderer>("PathPoint2/cubeDown").sharedMaterial.name);
		Assert.True(Printed("sound: TeachOut"));
	}

	[Fact]
	public void Barrier_RisesWhileTheCarIsThere_AndFallsWhenItLeaves()
	{
		Play();
		Transform arm = Obj("Baluster/Arm").transform;
		Do("move 0 40");
		Wait(1.5f);
		// eulerAngles report x from 0 to 360, so 280 is a rotation of -80 degrees; the comparison
		// rounds to whole degrees.
		Assert.Equal(280f, arm.localRotation.eulerAngles.x, 0);
		Do("move 0 50");
		Wait(1.5f);
		Assert.Equal(0f, arm.localRotation.eulerAngles.x, 0);
	}

	[Fact]
	public void NightLevels_ShowTheNightObjects_DayLevelsTheDayOnes()
	{
		// Play loads one level over another without a relaunch, so the same objects are checked
		// for level 5 then level 0.
		Play(5);
		Assert.True(Active("NightSky") && Active("NightLamps"));
		Assert.False(Active("DaySky"));
		Play(0);
		Assert.False(Active("NightSky") || Active("NightLamps"));
		Assert.True(Active("DaySky"));
	}

	[Fact]
	public void ParkingHeld_PassesTheLevel_WithTheReplayModelAndTheFinishPopUp()
	{
		Play();
		Wait(3);
		ClearPrinted();
		Do("move 0 60");
		Wait(1);
		UISlider bar = Get<UISlider>("SliderParking");
		Assert.True(bar.gameObject.activeInHierarchy);
		Assert.True(bar.value >= 0.7f);
		Assert.Equal(State.Playing, State);
		Wait(1.3f);
		Assert.Equal(State.LevelUp, State);
		Assert.Null(Car());
		Assert.Equal(new Vector3(0, 0, 60), Model().transform.position);
		Assert.True(Printed("sound: LevelUp"));
		// Twelve samples 0.05 seconds apart span 0.6 seconds; the alpha must go both below and
		// above 0.5, so it blinks rather than fading once.
		float[] alphas = Enumerable.Range(0, 12).Select(i => { Wait(0.05f); return Get<UISprite>("SliderParkingPre").alpha; }).ToArray();
		Assert.True(alphas.Min() < 0.5f && alphas.Max() > 0.5f);
		Wait(1.5f);
		Assert.True(AtCentre("GameFinishLayer"));
		Assert.False(bar.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ParkingNotHeld_LeavingBeforeTwoSecondsOrHalfIn_DoesNotPass()
	{
		Play();
		// 1.5 seconds is short of the hold: leaving drops the progress, hides the slider and the
		// level stays in play.
		Do("move 0 60");
		Wait(1.5f);
		Do("move 0 30");
		Wait(3);
		Assert.Equal(State.Playing, State);
		Assert.False(Active("SliderParking"));
		// z 62.5 leaves the car half in: the slider stops at 0.5 (two decimals) and five seconds
		// pass without a pass.
		Do("move 0 62.5");
		Wait(5);
		Assert.Equal(State.Playing, State);
		Assert.Equal(0.5f, Get<UISlider>("SliderParking").value, 2);
	}

	[Fact]
	public void PassedLevel_IsSavedUnlocksTheNextAndGoesToTheLeaderboard()
	{
		Play();
		ClearPrinted();
		Park();
		int time = GameLayer.instance.m_GameLayerCountDown.Time;
		int score = GameTools.getScoreByTime(GameMode.Normal, CarMode.SmallCar, 0, time);
		// A Normal pass reports score and stars to both the Normal and the Total boards.
		Assert.True(Printed("gamecenter: grp.Parking3DLimo.ScoreInNormal " + score));
		Assert.True(Printed("gamecenter: grp.Parking3DLimo.StarsInNormal 3"));
		Assert.True(Printed("gamecenter: grp.Parking3DLimo.ScoreInTotal " + score));
		Assert.True(Printed("gamecenter: grp.Parking3DLimo.StarsInTotal 3"));
		// The relaunch reads the record back; passing level 0 also unlocked level 1.
		Start();
		GameSave.LevelData data = GameSave.instance.getLevelData(GameMode.Normal, CarMode.SmallCar, 0);
		Assert.Equal(GameSave.LevelState.Pass, data.nLevelState);
		Assert.Equal(time, data.nUsedTime);
		Assert.Equal(3, data.nStar);
		Assert.Equal(score, data.nScore);
		Assert.Equal(GameSave.LevelState.UnLock, GameSave.instance.getLevelData(GameMode.Normal, CarMode.SmallCar, 1).nLevelState);
	}

	[Fact]
	public void LevelPassRules_StarsScoreBestTimeAndTooShort()
	{
		GameSave save = GameSave.instance;
		// Called directly, without playing. Every time-score pair asserted in these tests fits
		// 6,000,000 over the time, rounded down: 3000 to 2000, 12001 to 499, 450 to 13,333.
		save.setLevelPass(GameMode.Normal, CarMode.SmallCar, 0, 3000);
		GameSave.LevelData d = save.getLevelData(GameMode.Normal, CarMode.SmallCar, 0);
		Assert.Equal(3, d.nStar);
		Assert.Equal(2000, d.nScore);
		Assert.Equal(2000, GameCenterManager.scores["grp.Parking3DLimo.ScoreInTotal"]);
		Assert.DoesNotContain(EngineHost.Printed, line => line.Contains("InKids"));
		// A slower pass (9000) keeps the best time 3000; a faster one (2400) replaces it.
		save.setLevelPass(GameMode.Normal, CarMode.SmallCar, 0, 9000);
		Assert.Equal(3000, save.getLevelData(GameMode.Normal, CarMode.SmallCar, 0).nUsedTime);
		save.setLevelPass(GameMode.Normal, CarMode.SmallCar, 0, 2400);
		Assert.Equal(2400, save.getLevelData(GameMode.Normal, CarMode.SmallCar, 0).nUsedTime);

		// Each row is level, time, expected stars, expected score.
		int[][] passes = { new[] { 1, 6000, 3, 1000 }, new[] { 2, 12000, 2, 500 }, new[] { 3, 12001, 1, 499 } };
		foreach (int[] p in passes)
		{
			save.setLevelPass(GameMode.Normal, CarMode.SmallCar, p[0], p[1]);
			d = save.getLevelData(GameMode.Normal, CarMode.SmallCar, p[0]);
			Assert.Equal(p[2], d.nStar);
			Assert.Equal(p[3], d.nScore);
		}
		// The Normal board sums best scores: 2500 from level 0's 2400 pass, plus 1000, 500 and
		// 499; the stars board sums 3, 3, 2 and 1.
		Assert.Equal(2500 + 1000 + 500 + 499, GameCenterManager.scores["grp.Parking3DLimo.ScoreInNormal"]);
		Assert.Equal(9, GameCenterManager.scores["grp.Parking3DLimo.StarsInTotal"]);

		// 400 is too short: level 4 is not passed and level 5 stays locked.
		save.setLevelPass(GameMode.Normal, CarMode.SmallCar, 4, 400);
		Assert.NotEqual(GameSave.LevelState.Pass, save.getLevelData(GameMode.Normal, CarMode.SmallCar, 4).nLevelState);
		Assert.Equal(GameSave.LevelState.Lock, save.getLevelData(GameMode.Normal, CarMode.SmallCar, 5).nLevelState);

		// Level 9 takes a pass although level 4 before it is not passed.
		save.setLevelPass(GameMode.Normal, CarMode.SmallCar, 9, 3000);
		Assert.Equal(GameSave.LevelState.Pass, save.getLevelData(GameMode.Normal, CarMode.SmallCar, 9).nLevelState);
		Start();
		// After the relaunch the best time and the unlock from level 3's pass are read back.
		Assert.Equal(2400, GameSave.instance.getLevelData(GameMode.Normal, CarMode.SmallCar, 0).nUsedTime);
		Assert.Equal(GameSave.LevelState.UnLock, GameSave.instance.getLevelData(GameMode.Normal, CarMode.SmallCar, 4).nLevelState);
	}

	[Fact]
	public void FinishPopUp_ShowsThisRunAndTheBestRecord()
	{
		// With a saved best of 450, the pop-up shows the slower run's own time and score but the
		// record row 00:04:50 and 13,333.
		GameSave.instance.setLevelPass(GameMode.Normal, CarMode.SmallCar, 0, 450);
		Play();
		Park(8);
		int time = GameLayer.instance.m_GameLayerCountDown.Time;
		Assert.True(time > 1000);
		Assert.Equal("Title_Pass", Get<UISprite>("GameFinishLayer/SpriteTitle").spriteName);
		Assert.Equal(GameTools.timeToString(time), Text("GameFinishLayer/ObjResult/LabelTime"));
		Assert.Equal(GameTools.scoreToString(GameTools.getScoreByTime(GameMode.Normal, CarMode.SmallCar, 0, time)), Text("GameFinishLayer/ObjResult/LabelScore"));
		Assert.True(Get<UISprite>("GameFinishLayer/ObjResult/Star2").enabled);
		Assert.Equal("00:04:50", Text("GameFinishLayer/ObjResult/LabelBestTime"));
		Assert.Equal("13,333", Text("GameFinishLayer/ObjResult/LabelBestScore"));
	}

	[Fact]
	public void FinishPopUp_LevelsAndShopPushOverIt_AnOpenLevelLoadsAfterTheFinishReport()
	{
		// Rewind marked bought makes shop item 4 show bought and refuse taps.
		GameSave.instance.rewindTime = true;
		Play();
		Park();
		Do("click GameFinishLayer/ButtonLevels");
		Wait(0.5f);
		Assert.True(AtCentre("GameLevelLayer"));
		Do("click GameLevelLayer/ButtonClose");
		Wait(0.5f);
		Assert.True(AtCentre("GameFinishLayer"));
		Do("click GameFinishLayer/ButtonShop");
		Wait(0.5f);
		Assert.True(AtCentre("GameUpgateLayer"));
		Assert.True(Get<UISprite>("UpgateItem4/SpriteBought").enabled);
		Assert.False(Get<UISprite>("UpgateItem1/SpriteBought").enabled);
		Assert.StartsWith("refused", Do("click GameUpgateLayer/UpgateItem4"));
		Do("click GameUpgateLayer/UpgateItem1");
		Assert.True(Printed("android: Pay_payGold(2)"));
		Do("click GameUpgateLayer/ButtonClose");
		Wait(0.5f);
		Assert.True(AtCentre("GameFinishLayer"));
		Do("click GameFinishLayer/ButtonLevels");
		Wait(0.5f);
		ClearPrinted();
		// Leaving the pop-up for the now open level 01 reports UM_finishLevel for level 0 before
		// level2 loads with GameConfig.Level 1.
		Do("click 0-page/01-AButton");
		Wait(0.1f);
		Assert.True(Printed("android: UM_finishLevel(Normal_SmallCar_0)"));
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(1, GameConfig.Level);
	}

	[Fact]
	public void FinishPopUp_NextLoadsTheNextLevel_NoneAfterTheLast_RetryReloads_MenuGoesHome()
	{
		Play(8);
		Park();
		ClearPrinted();
		Do("click GameFinishLayer/ButtonNext");
		Wait(0.1f);
		Assert.True(Printed("android: UM_finishLevel(Normal_SmallCar_8)"));
		Assert.Equal("level10", Application.loadedLevelName);
		// Play is not used after Next or Retry, so the countdown is waited out here.
		Wait(3.3f);
		Park();
		Assert.False(Active("GameFinishLayer/ButtonNext"));
		Do("click GameFinishLayer/ButtonRetry");
		Wait(0.1f);
		Assert.Equal("level10", Application.loadedLevelName);
		Wait(3.3f);
		Assert.Equal(State.Playing, State);
		Park();
		Do("click GameFinishLayer/ButtonMenu");
		Wait(0.1f);
		Assert.Equal("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void InGameLevelList_ShowsTheRecords_LoadsAnOpenLevel_OffersToUnlockALockedOne()
	{
		// Level 0 passed at 3000 before playing level 1, so the in-game list shows 00:30:00, 2,000
		// and three stars.
		GameSave.instance.setLevelPass(GameMode.Normal, CarMode.SmallCar, 0, 3000);
		Play(1);
		Do("click ButtonPause");
		Wait(0.5f);
		Do("click PauseLayer/ButtonLevels");
		Wait(0.5f);
		Assert.True(AtCentre("GameLevelLayer"));
		Assert.Equal("00:30:00", Text("0-page/00-AButton/LabelTime"));
		Assert.Equal("2,000", Text("0-page/00-AButton/LabelScore"));
		Assert.True(Get<UISprite>("0-page/00-AButton/Star2").enabled);
		Assert.False(Get<UISprite>("0-page/01-AButton/SpriteLock").enabled);
		Assert.True(Get<UISprite>("0-page/02-AButton/SpriteLock").enabled);
		Assert.True(Get<UISprite>("1-page/09-AButton/SpriteLock").enabled);
		Do("click GameLevelLayer/ButtonNext");
		Wait(1);
		Assert.Equal(-1500f, Obj("GameLevelLayer/ScrollView").transform.localPosition.x, 0);
		ClearPrinted();
		// A locked level opens the unlock pop-up with its index; Buy only asks to pay 4.
		Do("click 1-page/07-AButton");
		Wait(0.5f);
		Assert.True(AtCentre("GameUnLockLayer"));
		Assert.Equal(7, GameUnLockLayer.instance.unLockLevel);
		Do("click GameUnLockLayer/ButtonBuy");
		Assert.True(Printed("android: Pay_payGold(4)"));
		Do("click GameUnLockLayer/ButtonClose");
		Wait(0.5f);
		Assert.True(AtCentre("GameLevelLayer"));
		// Choosing another level mid-run reports UM_failLevel for the current level 1, then loads
		// level1 with level 0.
		Do("click 0-page/00-AButton");
		Wait(0.1f);
		Assert.True(Printed("android: UM_failLevel(Normal_SmallCar_1)"));
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(0, GameConfig.Level);
	}
}
