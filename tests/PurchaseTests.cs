/*
 * Checks what each paid item unlocks by sending platform callbacks to PayManager, InAppPurchase
 * and the video-ad receiver, then reading the shop, mode and level screens, the printed platform
 * calls and GameSave. Paid(type) stands for a successful payment, and the results tie types to
 * items: 0 rewind, 1 to 3 modes, 4 all levels, 5 everything. Most tests call Start afterwards to
 * check that the purchase is read back from the save. The last test changes Device to show that a
 * save from another device reads as a fresh install.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Purchases, sign-in, the iOS store, video ads, leaderboards and the save lock.</summary>
public class PurchaseTests : GameTest
{
	private bool On(string path) { return Get<UIWidget>(path).enabled; }

	/// <summary>
	/// Shop item n counts as bought only when its bought sprite is on and its button is disabled,
	/// so an item that is marked but still clickable fails.
	/// </summary>
	private bool Bought(int item) { return On("UpgateItem" + item + "/SpriteBought") && !Get<UIButton>("UpgateItem" + item).isEnabled; }

	/// <summary>
	/// Delivers the pay type as a string, the way the platform callback carries it.
	/// </summary>
	private void Paid(int type) { Android("PayManager", "payScuccess_callback_android", type.ToString()); }

	private void OpenShop()
	{
		Do("click ObjShop");
		Wait(1);
	}

	/// <summary>
	/// Reads a level's stored state straight from GameSave, without going through the screens.
	/// </summary>
	private GameSave.LevelState State(GameMode mode, CarMode car, int level)
	{
		return GameSave.instance.getLevelData(mode, car, level).nLevelState;
	}

	[Fact]
	public void PaidMode_UnlocksItAndItsFirstLevels_RefreshesOpenLayers_AndIsReported()
	{
		Do("click ObjCarMode0");
		Wait(1);
		Do("click ModeItem1");
		Assert.True(On("ModeItem1/SpriteLock"));    // asked, not paid
		Paid(1);
		Assert.False(On("ModeItem1/SpriteLock"));
		// Each payment reports its price and item. Kids is 4.99 here, everything is 15.99 and
		// Remove Ads is 1.99.
		Assert.True(Printed("android: UM_pay(4.99, 1)"));
		Assert.True(Printed("android: UM_buy(UnLockKids, 1, 1)"));
		Do("click ButtonReturn");
		Wait(1);

		OpenShop();
		Paid(2);
		Paid(3);
		// After types 1 to 3 are paid, the first three shop items show as bought and the fourth
		// does not.
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(Bought));
		Start();
		foreach (GameMode mode in new[] { GameMode.Kids, GameMode.Fun, GameMode.Baby })
		{
			Assert.True(GameSave.instance.isUnLockMode(mode));
			for (int car = 0; car < 3; car++)
			{
				// A bought mode opens only its first level in every car, and level 1 stays locked.
				// Rewind and ad removal are not set as a side effect.
				Assert.Equal(GameSave.LevelState.UnLock, State(mode, (CarMode)car, 0));
				Assert.Equal(GameSave.LevelState.Lock, State(mode, (CarMode)car, 1));
			}
		}
		Assert.False(GameSave.instance.rewindTime || GameSave.instance.removeAds);
	}

	[Fact]
	public void PaidAllLevels_ClosesUnlockPopUp_AndOpensEveryLevel()
	{
		Do("click ObjCarMode0");
		Wait(1);
		Do("click ModeItem0");
		Wait(1);
		Do("click 03-AButton");
		Wait(0.5f);
		Do("click ButtonBuy");
		Paid(4);
		Wait(0.5f);
		// The unlock pop-up sits at y 1080 once closed and at 0 while open, as the video-ad test
		// also checks.
		Assert.Equal(1080, Obj("UnLockLayer").transform.localPosition.y);
		Assert.False(On("03-AButton/SpriteLock"));
		Assert.False(On("09-AButton/SpriteLock"));

		Start();
		// All levels opens levels 0 to 9 for 4 modes and 3 cars, but not the paid modes
		// themselves, and the banner is still shown.
		for (int mode = 0; mode < 4; mode++)
			for (int car = 0; car < 3; car++)
				for (int level = 0; level < 10; level++)
					Assert.Equal(GameSave.LevelState.UnLock, State((GameMode)mode, (CarMode)car, level));
		Assert.False(GameSave.instance.isUnLockMode(GameMode.Kids));
		Assert.True(Printed("android: AD_showBanner()"));
	}

	[Fact]
	public void PaidEverything_UnlocksModesLevelsRewindAndAds_AndStopsTheBanner()
	{
		Do("click ObjCarMode0");
		Wait(1);
		Do("click ModeItem4");
		Paid(5);
		// Buying everything hides its own entry and opens the remaining modes. After a restart no
		// banner is set up or shown, and all six shop items show as bought.
		Assert.False(Obj("ModeItem4").activeInHierarchy);
		Assert.False(On("ModeItem3/SpriteLock"));
		Assert.True(Printed("android: UM_pay(15.99, 1)"));

		Start();
		Assert.True(GameSave.instance.isUnLockAll());
		Assert.False(Printed("android: AD_initBanner()") || Printed("android: AD_showBanner()"));
		OpenShop();
		Assert.Equal(new[] { true, true, true, true, true, true }, Enumerable.Range(0, 6).Select(Bought));
	}

	[Fact]
	public void PaidRewind_IsMarkedBought_AndOutOfRangeAnswersDoNothing()
	{
		OpenShop();
		Do("click UpgateItem4");
		Assert.False(Bought(4));
		// Type 0 is the rewind item, shown as shop item 4.
		Paid(0);
		Assert.True(Bought(4));
		Assert.True(Printed("android: UM_buy(RewindTime, 1, 1)"));

		ClearPrinted();
		// Types 7 and -1 fall outside the handled ones: nothing is printed and nothing in the save
		// changes.
		Paid(7);
		Paid(-1);
		Assert.Empty(EngineHost.Printed);
		Start();
		Assert.True(GameSave.instance.rewindTime);
		Assert.False(GameSave.instance.removeAds || GameSave.instance.isUnLockMode(GameMode.Kids));
	}

	[Fact]
	public void SignIn_ShowsAndKeepsTheUserId_IgnoringEmptyOrZero()
	{
		OpenShop();
		Do("click UpgateItem0");    // billing starts, and with it the sign-in
		// An empty id and "0" are both ignored; the first real id shows the user-id panel, and the
		// restart shows it again from the prefs.
		Android("PayManager", "initsuccess_callback", "");
		Android("PayManager", "initsuccess_callback", "0");
		Assert.False(Obj("MainLayerUserID").activeInHierarchy);
		Android("PayManager", "initsuccess_callback", "40961");
		Assert.True(Obj("MainLayerUserID").activeInHierarchy);
		Assert.Equal("40961", Get<UILabel>("LabelUserID").text);

		PlayerPrefs.Save();    // the engine saves the prefs when the game quits, as the start's quit does
		Start();
		Assert.True(Obj("MainLayerUserID").activeInHierarchy);
		Assert.Equal("40961", Get<UILabel>("LabelUserID").text);
	}

	[Fact]
	public void IosStore_BuysByIndex_AndABoughtProductPaysItsItem()
	{
		// The product ids share one prefix in this order, so BuyIndex(i) buys ids[i]. Index 7 is
		// past the end and prints nothing, so eight calls give seven lines.
		string[] ids = { "RewindTime", "UnLockKids", "UnLockFun", "UnLockBaby", "UnLockAllLevels", "UnLockAll", "RemoveAds" };
		InAppPurchase store = InAppPurchase.instance;
		Assert.Equal(ids.Select(i => "com.evvarix.Parking3DLimoCN." + i), InAppPurchaseManager.instance.productIds);
		for (uint i = 0; i <= 7; i++) store.BuyIndex(i);
		Assert.Equal(ids.Select(i => "store: buy com.evvarix.Parking3DLimoCN." + i), EngineHost.Printed.Where(l => l.StartsWith("store:")));

		OpenShop();
		ClearPrinted();
		// An unknown product id changes nothing. RemoveAds marks shop item 5 as bought and reports
		// 1.99, while item 4, rewind, stays unbought.
		Android("InAppPurchase", "onProductBought", "com.evvarix.Parking3DLimoCN.Unknown");
		Assert.Empty(EngineHost.Printed);
		Android("InAppPurchase", "onProductBought", "com.evvarix.Parking3DLimoCN.RemoveAds");
		Assert.True(Bought(5));
		Assert.True(Printed("android: UM_pay(1.99, 1)"));
		Assert.False(Bought(4));
	}

	[Fact]
	public void VideoAd_OfferedShowsFreeButton_AndOnlyAFinishedVideoUnlocksTheLevel()
	{
		// Reports that a video is available, which makes the Free button offer a video on the
		// unlock pop-up.
		Android("AdsmogoMedia", "callback_Have", "1");
		Do("click ObjCarMode2");
		Wait(1);
		Do("click ModeItem0");
		Wait(1);
		Do("click 02-AButton");
		Wait(0.5f);
		Do("click ButtonFree");
		Assert.True(Printed("android: AD_playMedia_UnLock()"));

		// A finish result of 0 leaves the pop-up open and the level locked. A result of 1 closes
		// it and unlocks Truck level 2, while the neighbouring level and SmallCar level 2 stay
		// locked.
		Android("AdsmogoMedia", "callback_Finish", "0");
		Wait(0.5f);
		Assert.Equal(0, Obj("UnLockLayer").transform.localPosition.y);
		Assert.True(On("02-AButton/SpriteLock"));

		Android("AdsmogoMedia", "callback_Finish", "1");
		Wait(0.5f);
		Assert.Equal(1080, Obj("UnLockLayer").transform.localPosition.y);
		Assert.False(On("02-AButton/SpriteLock"));
		Assert.True(On("01-AButton/SpriteLock"));
		Start();
		Assert.Equal(GameSave.LevelState.UnLock, State(GameMode.Normal, CarMode.Truck, 2));
		Assert.Equal(GameSave.LevelState.Lock, State(GameMode.Normal, CarMode.SmallCar, 2));
	}

	[Fact]
	public void Leaderboards_GetEachOpenModesAndTheTotalScoreAndStars()
	{
		Do("click ObjShop");
		Wait(1);
		Do("click UpgateItem0");
		Paid(1);
		GameSave.instance.setLevelPass(GameMode.Normal, CarMode.SmallCar, 0, 500);     // 12,000 points, 3 stars
		// The Kids pass reports every open mode, so Normal's 12000 and 3 appear even though the
		// Normal pass's own lines were cleared. The totals add both: 12000 + 5000 = 17000 points,
		// 3 + 3 = 6 stars.
		ClearPrinted();
		GameSave.instance.setLevelPass(GameMode.Kids, CarMode.Limousine, 0, 1500);     // 5,000 points, 3 stars
		GameSave.instance.setLevelPass(GameMode.Kids, CarMode.Limousine, 1, 300);      // too short: no report
		Assert.Equal(new[] {
			"gamecenter: grp.Parking3DLimo.ScoreInNormal 12000", "gamecenter: grp.Parking3DLimo.StarsInNormal 3",
			"gamecenter: grp.Parking3DLimo.ScoreInKids 5000", "gamecenter: grp.Parking3DLimo.StarsInKids 3",
			"gamecenter: grp.Parking3DLimo.ScoreInTotal 17000", "gamecenter: grp.Parking3DLimo.StarsInTotal 6" }, EngineHost.Printed);
	}

	[Fact]
	public void SaveLock_ForeignSaveReadsAsFreshInstall_OwnSaveReadsBackWhole()
	{
		Do("click ObjCarMode0");
		Wait(1);
		Do("click ModeItem4");
		Paid(5);
		GameSave.instance.setLevelPass(GameMode.Fun, CarMode.Truck, 3, 500);

		Start();
		Assert.True(GameSave.instance.isUnLockAll());
		Assert.Equal(GameSave.LevelState.Pass, State(GameMode.Fun, CarMode.Truck, 3));
		Assert.Equal("x3", Get<UILabel>("ObjCarMode2/Label Stars").text);

		// With another Device the stored save is not taken as this device's. Only mode 0 is open,
		// only level 0 of each of its cars is unlocked, stars read x0 and the banner returns.
		Device = "another-device";
		Start();
		GameSave save = GameSave.instance;
		for (int mode = 0; mode < 4; mode++)
		{
			Assert.Equal(mode == 0, save.isUnLockMode((GameMode)mode));
			for (int car = 0; car < 3; car++)
				for (int level = 0; level < 10; level++)
					Assert.Equal(mode == 0 && level == 0 ? GameSave.LevelState.UnLock : GameSave.LevelState.Lock, State((GameMode)mode, (CarMode)car, level));
		}
		Assert.False(save.rewindTime || save.removeAds);
		Assert.Equal("x0", Get<UILabel>("ObjCarMode2/Label Stars").text);
		Assert.True(Printed("android: AD_showBanner()"));
	}
}
