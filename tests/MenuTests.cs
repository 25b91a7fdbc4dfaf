/*
 * Checks the main menu scene through taps and the printed log, on a fresh data folder per test.
 * Layers slide along x or y, and the tests read their positions, label texts, sprite names and
 * which widgets are enabled. Several tests call Start to relaunch on the same folder and check
 * what is kept; purchases stay as pay requests in the log unless a test sends the Android pay
 * callback itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu scene's jobs: star totals, mode screen, level list, level start, unlock pop-up, shop, settings.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Layers are on screen at local x 0 and off it at 1920 or -1920.
	/// </summary>
	private float X(string path) { return Obj(path).transform.localPosition.x; }

	/// <summary>
	/// The star total reads x followed by the count, e.g. x6.
	/// </summary>
	private string Stars(int car) { return Get<UILabel>("ObjCarMode" + car + "/Label Stars").text; }

	/// <summary>
	/// Locks, stars and labels are shown by enabling the widget, not by activating its object.
	/// </summary>
	private bool On(string path) { return Get<UIWidget>(path).enabled; }

	/// <summary>
	/// Asserting clicked makes a refused tap fail here; each tap gets one second for its slide.
	/// </summary>
	private void OpenLevels(int car, int mode)
	{
		Assert.StartsWith("clicked", Do("click ObjCarMode" + car));
		Wait(1);
		Assert.StartsWith("clicked", Do("click ModeItem" + mode));
		Wait(1);
	}

	[Fact]
	public void StarTotals_AddPassedLevelsOfEveryModePerCar_AndReadBackAfterRestart()
	{
		GameSave save = GameSave.instance;
		save.setLevelPass(GameMode.Normal, CarMode.SmallCar, 0, 500);      // 3 stars
		save.setLevelPass(GameMode.Normal, CarMode.SmallCar, 1, 7000);     // 2 stars
		save.setLevelPass(GameMode.Normal, CarMode.SmallCar, 1, 13000);    // slower: the best time stays
		save.setLevelPass(GameMode.Kids, CarMode.SmallCar, 0, 20000);      // 1 star
		save.setLevelPass(GameMode.Baby, CarMode.Truck, 9, 40000);         // 1 star
		save.setLevelPass(GameMode.Normal, CarMode.Limousine, 0, 400);     // too short: not saved

		// The main screen counts again when it comes back.
		Do("click ObjCarMode0");
		Wait(1);
		Do("click ButtonReturn");
		Wait(1);
		// SmallCar: 3 + 2 from Normal plus 1 from Kids gives x6, the slower level 1 pass lowering
		// nothing; the refused Limousine pass leaves x0; the Truck's Baby pass gives x1.
		Assert.Equal(new[] { "x6", "x0", "x1" }, new[] { Stars(0), Stars(1), Stars(2) });

		// After a restart: unlocked but unplayed levels (time 0) do not count.
		Start();
		Assert.Equal(new[] { "x6", "x0", "x1" }, new[] { Stars(0), Stars(1), Stars(2) });
		Assert.Equal(GameSave.LevelState.Lock, GameSave.instance.getLevelData(GameMode.Normal, CarMode.Limousine, 1).nLevelState);
	}

	[Fact]
	public void SceneScripts_WidenTheBackgroundToTheScreen_AndShowTheChineseCarNames()
	{
		// At the default screen the 1920-wide image already fits, so the scale is 1.
		Assert.Equal(1f, Obj("UI Root/Background").transform.localScale.x, 3);
		Assert.Equal(1920, Get<UITexture>("UI Root/Background").mainTexture.width);     // the placeholder loaded
		Assert.Equal(new[] { "CarMode0_CN", "CarMode1_CN", "CarMode2_CN" },
			new[] { 0, 1, 2 }.Select(i => Get<UISprite>("CarModes_Sprite" + i).spriteName));

		// Reloading at a wider screen lets the scene script rescale on the next frame.
		Screen.width = 2560;
		EngineHost.LoadScene("MainScene");
		EngineHost.Frame();
		// Screen aspect over image aspect: (2560/1080) / (1920/1080).
		Assert.Equal(2560f / 1920f, Obj("UI Root/Background").transform.localScale.x, 3);
	}

	[Fact]
	public void ShareRateQuit_AskAndroidAndBrowser_AndRefusedTapsChangeNothing()
	{
		Do("click ObjShare");
		Do("click ObjRate");
		Do("click Button_Quit");
		Assert.True(Printed("android: UM_share(Parking3D)"));
		Assert.True(Printed("open url: http://android.myapp.com/myapp/detail.htm?apkName=com.evvarix.parking3d"));
		Assert.True(Printed("android: GameQuit()"));

		OpenLevels(0, 0);
		ClearPrinted();
		// Once levels are open the taps are refused, nothing is printed and neither layer has
		// moved.
		Assert.StartsWith("refused", Do("click ObjShare"));     // the main screen's buttons are off
		Assert.StartsWith("refused", Do("click ButtonPre"));    // inactive on page one
		Assert.Empty(EngineHost.Printed);
		Assert.Equal(0, X("LevelLayer"));
		Assert.Equal(0, X("LevelLayer/ScrollView"));
	}

	[Fact]
	public void Car_OpensModeScreenWithLocks_AndReturnSlidesBack()
	{
		// Car 1 is the limousine; half a second slides the mode layer in and the main layer out to
		// -1920.
		Do("click ObjCarMode1");
		Wait(0.5f);
		Assert.Equal(CarMode.Limousine, GameConfig.CarMode);
		Assert.Equal(0, X("ModeLayer"));
		Assert.Equal(-1920, X("MainLayer"));
		Wait(0.5f);
		Assert.Equal(new Vector3(-860, 440, 0), Obj("ButtonReturn").transform.position);
		Assert.True(Get<UIButton>("ButtonReturn").isEnabled);
		Assert.Equal(1, Get<UITexture>("TextureShade").alpha);
		// Only mode 0 is open on a fresh save; ModeItem4 is shown as well.
		Assert.Equal(new[] { false, true, true, true }, new[] { On("ModeItem0/SpriteLock"), On("ModeItem1/SpriteLock"), On("ModeItem2/SpriteLock"), On("ModeItem3/SpriteLock") });
		Assert.True(Obj("ModeItem4").activeInHierarchy);

		Do("click ButtonReturn");
		Wait(1);
		Assert.Equal(1920, X("ModeLayer"));
		Assert.Equal(0, X("MainLayer"));
		// Once back, the return button is off the left edge and refuses taps, the shade is gone
		// and the car buttons take taps again.
		Assert.True(Obj("ButtonReturn").transform.position.x < -960, "the return button leaves the screen");
		Assert.StartsWith("refused", Do("click ButtonReturn"));
		Assert.Equal(0, Get<UITexture>("TextureShade").alpha);
		Assert.StartsWith("clicked", Do("click ObjCarMode0"));
	}

	[Fact]
	public void Mode_OpensLevelList_WithLocksStarsTimeScore_AndPages()
	{
		// 7000 gives two stars, 01:10:00 and 857.
		GameSave.instance.setLevelPass(GameMode.Normal, CarMode.SmallCar, 0, 7000);
		OpenLevels(0, 0);
		Assert.Equal(0, X("LevelLayer"));

		// Passed: two stars, its time and score; next: open, nothing shown; the rest locked.
		Assert.Equal(new[] { true, true, false }, new[] { On("00-AButton/Star0"), On("00-AButton/Star1"), On("00-AButton/Star2") });
		Assert.Equal("01:10:00", Get<UILabel>("00-AButton/LabelTime").text);
		Assert.Equal("857", Get<UILabel>("00-AButton/LabelScore").text);
		Assert.True(On("00-AButton/LabelTime"));
		Assert.False(On("00-AButton/SpriteLock"));
		Assert.False(On("01-AButton/SpriteLock"));
		// Level 1 is open after level 0's pass but unplayed, so it shows no stars, time or score.
		Assert.False(On("01-AButton/Star0") || On("01-AButton/LabelTime") || On("01-AButton/LabelScore"));
		for (int i = 2; i < 10; i++)
		{
			Assert.True(On(i.ToString("d2") + "-AButton/SpriteLock"));
			Assert.False(On(i.ToString("d2") + "-AButton/Star0"));
		}

		// Next moves the scroll view a page to -1500 and hides itself; Pre brings it back to 0 and
		// hides itself.
		Do("click ButtonNext");
		Wait(1);
		Assert.Equal(-1500, X("LevelLayer/ScrollView"));
		Assert.False(Obj("ButtonNext").activeInHierarchy);
		Assert.True(Obj("ButtonPre").activeInHierarchy);
		Do("click ButtonPre");
		Wait(1);
		Assert.Equal(0, X("LevelLayer/ScrollView"));
		Assert.False(Obj("ButtonPre").activeInHierarchy);
		Assert.True(Obj("ButtonNext").activeInHierarchy);
	}

	[Fact]
	public void Level_LoadsThroughLoadingScene_ItsCarsScene()
	{
		Assert.True(Printed("android: AD_showBanner()"));
		OpenLevels(1, 0);
		// One frame shows LoadingScene, the next level11, with GameConfig set from the tap.
		Do("click 00-AButton");
		Wait(1 / 60f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Wait(1 / 60f);
		Assert.Equal("level11", Application.loadedLevelName);
		Assert.Equal(new object[] { GameMode.Normal, CarMode.Limousine, 0 }, new object[] { GameConfig.GameMode, GameConfig.CarMode, GameConfig.Level });
		Assert.True(Printed("android: AD_hideBanner()"));
		Wait(0.5f);
		Assert.True(Printed("android: UM_startLevel(Normal_Limousine_0)"));
	}

	[Fact]
	public void LevelFive_OfTheSmallCar_HasItsOwnSceneInKidsAndBaby()
	{
		Do("click ObjCarMode0");
		Wait(1);
		Do("click ModeItem4");    // buy everything ...
		// The callback with 5 stands for a paid purchase of everything, so the later cases can
		// open every mode.
		Android("PayManager", "payScuccess_callback_android", "5");    // ... and paid
		var cases = new[] { new { car = 0, mode = 1, scene = "level5_smallcar" }, new { car = 0, mode = 3, scene = "level5_smallcar" },
			new { car = 0, mode = 2, scene = "level5" }, new { car = 1, mode = 1, scene = "level15" } };
		foreach (var c in cases)
		{
			// Each case relaunches, so the purchase must have been saved to count.
			Start();
			OpenLevels(c.car, c.mode);
			Do("click 04-AButton");
			Wait(2 / 60f);
			Assert.Equal(c.scene, Application.loadedLevelName);
			Assert.Equal(new object[] { (GameMode)c.mode, (CarMode)c.car, 4 }, new object[] { GameConfig.GameMode, GameConfig.CarMode, GameConfig.Level });
		}
	}

	[Fact]
	public void LockedLevel_OpensUnlockPopUp_BuyAsksToPay_CloseGivesTheListBack()
	{
		OpenLevels(0, 0);
		// Level 1 is locked on a fresh save: the pop-up drops to (0, 0, -1), no scene loads and
		// the list beneath refuses taps.
		Do("click 01-AButton");
		Wait(0.5f);
		Assert.Equal(new Vector3(0, 0, -1), Obj("UnLockLayer").transform.localPosition);
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.False(Obj("UnLockLayer/ButtonFree").activeInHierarchy);    // no video ad offered
		Assert.StartsWith("refused", Do("click 00-AButton"));

		// Without a pay callback, closing leaves the level locked and the pop-up back at y 1080.
		Do("click ButtonBuy");
		Assert.True(Printed("android: Pay_payGold(4)"));
		Do("click UnLockLayer/ButtonClose");
		Wait(0.5f);
		Assert.Equal(1080, Obj("UnLockLayer").transform.localPosition.y);
		Assert.True(On("01-AButton/SpriteLock"));
		Assert.Equal(GameSave.LevelState.Lock, GameSave.instance.getLevelData(GameMode.Normal, CarMode.SmallCar, 1).nLevelState);

		Assert.StartsWith("clicked", Do("click 01-AButton"));
		Wait(0.5f);
		Assert.Equal(0, Obj("UnLockLayer").transform.localPosition.y);
	}

	[Fact]
	public void LockedMode_AsksToPayForIt_AndStaysLocked()
	{
		Do("click ObjCarMode0");
		Wait(1);
		// A locked mode asks to pay 2 instead of opening its levels.
		Do("click ModeItem2");
		Wait(1);
		Assert.True(Printed("android: Pay_payGold(2)"));
		Assert.Equal(0, X("ModeLayer"));
		Assert.Equal(1920, X("LevelLayer"));
		Assert.True(On("ModeItem2/SpriteLock"));

		// No callback arrived, so Fun is still locked after the relaunch.
		Start();
		Assert.False(GameSave.instance.isUnLockMode(GameMode.Fun));
	}

	[Fact]
	public void Shop_ShowsItemsUnbought_AndEachTapAsksToPay()
	{
		Do("click ObjShop");
		Wait(1);
		Assert.Equal(0, X("UpgateLayer"));
		// All six items start enabled and unbought, and each is tapped once.
		for (int i = 0; i < 6; i++)
		{
			Assert.True(Get<UIButton>("UpgateItem" + i).isEnabled);
			Assert.False(On("UpgateItem" + i + "/SpriteBought"));
			Do("click UpgateItem" + i);
		}
		// Kids, Fun, Baby, everything, rewind, and remove ads (sold as everything); billing starts once.
		Assert.Equal(new[] { "android: Pay_init()", "android: Pay_payGold(1)", "android: Pay_payGold(2)", "android: Pay_payGold(3)",
			"android: Pay_payGold(5)", "android: Pay_payGold(0)", "android: Pay_payGold(5)" },
			EngineHost.Printed.FindAll(l => l.StartsWith("android: Pay_")));
		Assert.False(Get<UIWidget>("UpgateItem0/SpriteBought").enabled);
	}

	[Fact]
	public void Settings_DropInWithShade_AndAreKeptAfterRestart()
	{
		// Settings drop in over a full shade and block the shop beneath; the defaults are sound
		// on, left and buttons.
		Do("click ObjSetting");
		Wait(1);
		Assert.Equal(new Vector3(0, 0, -1), Obj("SettingLayer").transform.localPosition);
		Assert.Equal(1, Get<UITexture>("TextureShade_PopUp").alpha);
		Assert.StartsWith("refused", Do("click ObjShop"));
		Assert.Equal("SoundOn", Get<UISprite>("ButtonSound").spriteName);
		Assert.True(Get<ButtonControlDirection>("ButtonLeft").isOn);
		Assert.True(Get<ButtonControlMode>("ButtonButtons").isOn);

		Do("click ButtonSound");
		Do("click ButtonRight");
		Do("click ButtonWheel");
		Do("click ButtonQuality");
		Assert.True(Printed("music: stop"));
		Assert.Equal(0, AudioListener.volume);
		Do("click SettingLayer/ButtonClose");
		Wait(1);
		Assert.Equal(1080, Obj("SettingLayer").transform.localPosition.y);
		Assert.Equal(0, Get<UITexture>("TextureShade_PopUp").alpha);
		Assert.StartsWith("clicked", Do("click ObjSetting"));

		// The relaunch keeps every choice: no menu music, volume 0, right, wheel and the lowest
		// quality.
		Start();
		Assert.False(Printed("music: Menu"));
		Assert.Equal(0, AudioListener.volume);
		Do("click ObjSetting");
		Wait(1);
		Assert.Equal("SoundOff", Get<UISprite>("ButtonSound").spriteName);
		Assert.Equal("Quality_Min_CN", Get<UISprite>("ButtonQuality").spriteName);
		Assert.Equal(new[] { false, true }, new[] { Get<ButtonControlDirection>("ButtonLeft").isOn, Get<ButtonControlDirection>("ButtonRight").isOn });
		Assert.Equal(new[] { false, false, true }, new[] { Get<ButtonControlMode>("ButtonButtons").isOn, Get<ButtonControlMode>("ButtonTilt").isOn, Get<ButtonControlMode>("ButtonWheel").isOn });
		Assert.True(Get<UIWidget>("ButtonRight/Sprite On").enabled);

		Do("click ButtonSound");
		Assert.True(Printed("music: Menu"));
	}
}
