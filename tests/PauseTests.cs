/*
 * Drives a level through the pause menu and checks game state, player state, audio volume and
 * which layers are shown after each button. Every test starts a level with Play, opens the pop-up
 * through the private Pause helper, then clicks buttons by path and waits fixed times before
 * asserting. Those waits must cover the layer moves and the three-second resume countdown. Two
 * tests call Start a second time to check that settings written to GameSave are read back after a
 * restart.
 */
using UnityEngine;
using Xunit;
using State = GameStateManager.GameState;

public class PauseTests : LevelTest
{
	/// <summary>
	/// Opens the pause pop-up; the half-second wait gives the layer time to arrive before AtCentre
	/// is asked.
	/// </summary>
	private void Pause()
	{
		Do("click GameLayer/ButtonPause");
		Wait(0.5f);
		Assert.True(AtCentre("PauseLayer"));
	}

	[Fact]
	public void Pause_StopsTheRun_ContinueCountsDownAndPlaysOn()
	{
		Play();
		Wait(1);
		Pause();
		Assert.Equal(State.Pause, State);
		Assert.Equal(PlayerState.Pause, GameConfig.PlayerState);
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(Active("ControlButtons"));
		// The timer label and replay frame count are sampled here and compared after two seconds:
		// while paused, neither may change.
		string time = Text("GameLayerCountDown/LabelTime");
		int frames = Player.Instance().Replay.CurrentTotalFrame();
		Wait(2);
		Assert.Equal(time, Text("GameLayerCountDown/LabelTime"));
		Assert.Equal(frames, Player.Instance().Replay.CurrentTotalFrame());

		Do("click PauseLayer/ButtonContinue");
		Wait(0.5f);
		Assert.False(AtCentre("PauseLayer"));
		Assert.Equal(State.WaitToResume, State);
		// Continue does not resume at once. The state is WaitToResume, the countdown starts at 3
		// and sound is back at volume 1, but the level timer is still frozen.
		Assert.Equal("3", Text("GameLayer/LabelCountDown"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(time, Text("GameLayerCountDown/LabelTime"));
		// Three seconds covers the countdown; afterwards the timer label and replay frames must
		// have moved past the sampled values.
		Wait(3);
		Assert.Equal(State.Playing, State);
		Assert.Equal(PlayerState.Play, GameConfig.PlayerState);
		Assert.True(Active("ControlButtons"));
		Assert.NotEqual(time, Text("GameLayerCountDown/LabelTime"));
		Assert.True(Player.Instance().Replay.CurrentTotalFrame() > frames);
	}

	[Fact]
	public void PauseRetryAndMenu_ReportTheFail_ThenReloadOrGoHome()
	{
		// Play(2) leads to the scene level3 on Retry and to the name ending in _2 in the fail
		// report; Retry and Menu both report a fail before leaving.
		Play(2);
		Pause();
		ClearPrinted();
		Do("click PauseLayer/ButtonRetry");
		Wait(0.1f);
		Assert.True(Printed("android: UM_failLevel(Normal_SmallCar_2)"));
		Assert.Equal("level3", Application.loadedLevelName);
		Wait(3.3f);
		Assert.Equal(State.Playing, State);
		Pause();
		ClearPrinted();
		Do("click PauseLayer/ButtonMenu");
		Wait(0.1f);
		Assert.True(Printed("android: UM_failLevel(Normal_SmallCar_2)"));
		Assert.Equal("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void PauseLevelsAndHelp_PushOverThePausePopUp_CloseBringsItBack()
	{
		Play();
		Pause();
		// Levels and Help each push their own layer over the pause pop-up. Closing them must bring
		// PauseLayer back, leave the game paused and start no resume countdown.
		Do("click PauseLayer/ButtonLevels");
		Wait(0.5f);
		Assert.True(AtCentre("GameLevelLayer"));
		Assert.False(AtCentre("PauseLayer"));
		Do("click GameLevelLayer/ButtonClose");
		Wait(0.5f);
		Assert.True(AtCentre("PauseLayer"));
		Do("click PauseLayer/ButtonHelp");
		Wait(0.5f);
		Assert.True(AtCentre("GameHelpLayer"));
		Do("click GameHelpLayer/ButtonClose");
		Wait(0.5f);
		Assert.True(AtCentre("PauseLayer"));
		Assert.Equal(State.Pause, State);
		Assert.False(Active("GameLayer/LabelCountDown"));
	}

	[Fact]
	public void RemoveAds_AsksToBuyEverything_TheButtonGoesOnlyOncePaid()
	{
		Play();
		Pause();
		// This click only sends the pay request for item 5. Until the success callback arrives the
		// button stays, even after a resume and a second pause.
		Do("click PauseLayer/ButtonRemoveAds");
		Assert.True(Printed("android: Pay_payGold(5)"));
		Do("click PauseLayer/ButtonContinue");
		Wait(3.5f);
		Pause();
		Assert.True(Active("PauseLayer/ButtonRemoveAds"));
		// Stands for the platform reporting a paid item 5. The flags are set at once, but the
		// button is gone only once the pause pop-up is opened again.
		Android("PayManager", "payScuccess_callback_android", "5");
		Assert.True(GameSave.instance.removeAds);
		Assert.True(GameSave.instance.isUnLockAll());
		Do("click PauseLayer/ButtonContinue");
		Wait(3.5f);
		Pause();
		Assert.False(Active("PauseLayer/ButtonRemoveAds"));
	}

	[Fact]
	public void SoundSetting_IsKeptAndHeard()
	{
		Play();
		Pause();
		// Turning sound off swaps the sprite. ClearPrinted then lets the check after LevelUp prove
		// that no sound line was printed during play.
		Do("click PauseLayer/ButtonSound");
		Assert.Equal("SoundOff", Get<UIButton>("PauseLayer/ButtonSound").normalSprite);
		ClearPrinted();
		Do("click PauseLayer/ButtonClose");
		Wait(3.5f);
		Assert.Equal(State.Playing, State);
		Assert.Equal(0f, AudioListener.volume);
		Do("move 0 10");
		Do("move 0 60");
		Wait(4.5f);
		Assert.Equal(State.LevelUp, State);
		Assert.DoesNotContain(EngineHost.Printed, line => line.StartsWith("sound: "));

		// After the restart the off setting is read from the save, so the new level starts silent.
		// Turning it on again gives volume 1, and sounds print again.
		Start();
		Assert.False(GameSave.instance.sound);
		Play();
		Assert.Equal(0f, AudioListener.volume);
		Pause();
		Do("click PauseLayer/ButtonSound");
		Do("click PauseLayer/ButtonContinue");
		Wait(3.5f);
		Assert.Equal(1f, AudioListener.volume);
		Do("move 0 10");
		Wait(0.1f);
		Assert.True(Printed("sound: TeachOut"));
	}

	[Fact]
	public void ControlAndQualitySettings_AreKeptAndTakeEffect()
	{
		Play();
		Light light = Get<Light>("Directional light");
		// Default quality is soft shadows with a bias of 0.2. The Quality button turns shadows off
		// here and back to Soft at the end of the test.
		Assert.Equal(LightShadows.Soft, light.shadows);
		Assert.Equal(0.2f, light.shadowBias);
		Pause();
		Do("click PauseLayer/ButtonRight");
		Do("click PauseLayer/ButtonWheel");
		Do("click PauseLayer/ButtonQuality");
		Assert.Equal(LightShadows.None, light.shadows);
		// The button of the option in use is disabled, so ButtonRight, and later ButtonWheel, read
		// as not enabled once chosen.
		Assert.False(Get<UIButton>("PauseLayer/ButtonRight").isEnabled);
		Do("click PauseLayer/ButtonContinue");
		Wait(3.5f);
		Assert.True(Active("ControlWheel"));
		Assert.False(Active("ControlButtons"));
		// With right-hand control chosen, the wheel sits at a positive x.
		Assert.True(Obj("ControlWheel").transform.localPosition.x > 0);

		Start();
		Assert.Equal(PlayerControlDirection.RIGHT, GameSave.instance.controlDirection);
		Assert.Equal(PlayerControlMode.WHEEL, GameSave.instance.controlMode);
		Assert.Equal(GameSave.Quality.Low, GameSave.instance.quality);
		Play();
		Assert.Equal(LightShadows.None, Get<Light>("Directional light").shadows);
		Assert.True(Active("ControlWheel"));
		// Pressing the left part of the wheel gives full left steer, -1.
		Do("press WheelLeft");
		Assert.Equal(-1f, PlayerControlConfig.playerInput.SteerInput);
		Pause();
		Assert.False(Get<UIButton>("PauseLayer/ButtonWheel").isEnabled);
		Do("click PauseLayer/ButtonQuality");
		Assert.Equal(LightShadows.Soft, Get<Light>("Directional light").shadows);
	}

	[Fact]
	public void PauseOverTheRewindPopUp_ContinueBringsItBackWithoutACountdown()
	{
		Play(0, GameMode.Kids);
		Wait(1);
		Do("move 15 10");
		Wait(0.5f);
		Assert.True(AtCentre("GameRePlayLayer"));
		Pause();
		// Pausing over the rewind pop-up hides it but keeps Crash. Continue brings the pop-up back
		// without a countdown, and the player stays in Replay even after 3.5 seconds.
		Assert.False(AtCentre("GameRePlayLayer"));
		Assert.Equal(State.Crash, State);
		Do("click PauseLayer/ButtonContinue");
		Wait(0.5f);
		Assert.True(AtCentre("GameRePlayLayer"));
		Assert.False(AtCentre("PauseLayer"));
		Assert.Equal(State.Crash, State);
		Assert.False(Active("GameLayer/LabelCountDown"));
		Wait(3.5f);
		Assert.Equal(State.Crash, State);
		Assert.Equal(PlayerState.Replay, GameConfig.PlayerState);
	}
}
