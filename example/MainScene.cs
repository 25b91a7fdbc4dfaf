/*
 * Builds the menu hierarchy under one UI root, with MainUIManager holding the shades, the layers,
 * the pop-ups and the return button. Every object is made by Build.Obj under a parent that
 * descends from the root, so all of them share its UI layer; the exception is the level button
 * template and its children, which have no such parent. Build's helpers leave new objects at their
 * parent's origin, so At places them afterwards. Children are made in order: TextureShade, the
 * four layers, TextureShade_PopUp, the two pop-ups, then the anchor.
 */
using UnityEngine;

/// <summary>
/// Builds the menu scene (MainScene) as its scene file would: the UI root with its camera, the
/// layer manager, the four layers, the two pop-ups, the shades and the return button.
/// </summary>
public static class MainScene
{
	public static void Build()
	{
		// UIRoot and UIPanel, with the child "Camera" on the UI layer.
		GameObject root = global::Build.UIRoot("UI Root");
		// With an active height of 1080 the layout runs from y -540 to 540, so on a 16:9 screen
		// (-960, 540) is the top-left corner.
		root.GetComponent<UIRoot>().activeHeight = 1080;
		global::Build.Background(root);

		GameObject managerObj = global::Build.Obj("MainUIManager", root);
		MainUIManager manager = managerObj.AddComponent<MainUIManager>();
		manager.m_TextureShade = global::Build.Texture("TextureShade", managerObj);

		GameObject mainLayer = BuildMainLayer(managerObj);
		GameObject modeLayer = BuildModeLayer(managerObj);
		GameObject levelLayer = BuildLevelLayer(managerObj);
		GameObject upgateLayer = BuildUpgateLayer(managerObj);

		// Made after the four layers and before the pop-ups, so it lies between them in the child
		// order.
		manager.m_TextureShade_PopUp = global::Build.Texture("TextureShade_PopUp", managerObj);

		GameObject settingLayer = BuildSettingLayer(managerObj);
		GameObject unLockLayer = BuildUnLockLayer(managerObj);

		// The return button sits in a top-left anchor, so its hidden spot (x -120 there) is off screen.
		GameObject anchor = global::Build.Obj("AnchorTopLeft", managerObj);
		anchor.transform.localPosition = new Vector3(-960, 540, 0);
		manager.m_ButtonReturn = global::Build.Button("ButtonReturn", anchor);
		// Inside the anchor, (100, -100) is (-860, 440) from the manager. The hidden x -120
		// becomes -1080, past the -960 edge.
		manager.m_ButtonReturn.transform.localPosition = new Vector3(100, -100, 0);

		// Layers and pop-ups go into separate arrays, and MainUIManager sees them in this order.
		manager.m_AllLayers = new GameObject[] { mainLayer, modeLayer, levelLayer, upgateLayer };
		manager.m_AllPopUp = new GameObject[] { settingLayer, unLockLayer };
	}

	static GameObject BuildMainLayer(GameObject parent)
	{
		GameObject go = global::Build.Obj("MainLayer", parent);
		MainLayer layer = go.AddComponent<MainLayer>();

		// One slot per car mode up to ModeNUM. x = (i - 1) * 500 puts three modes at -500, 0 and
		// 500, and a fourth would go to 1000.
		int cars = (int)CarMode.ModeNUM;
		layer.m_ObjCarModes = new GameObject[cars];
		layer.m_CarModes_Label = new UILabel[cars];
		layer.m_CarModes_Sprite = new UISprite[cars];
		for (int i = 0; i < cars; i++)
		{
			GameObject car = global::Build.Button("ObjCarMode" + i, go).gameObject;
			At(car, (i - 1) * 500, 0);
			// The stars label is not stored in any field and starts as x0.
			global::Build.Label("Label Stars", car, "x0");
			// Car names: the label (English) is hidden by MainLayer, the sprite shown; LocalizationImages
			// switches its _EN art to _CN.
			layer.m_CarModes_Label[i] = global::Build.Label("CarModes_Label" + i, car, ((CarMode)i).ToString());
			layer.m_CarModes_Sprite[i] = global::Build.Sprite("CarModes_Sprite" + i, car, "CarMode" + i + "_EN");
			layer.m_CarModes_Sprite[i].gameObject.AddComponent<LocalizationImages>();
			layer.m_ObjCarModes[i] = car;
		}

		// A bottom row of four buttons, 400 apart, at y -400.
		layer.m_ObjShare = global::Build.Button("ObjShare", go).gameObject;
		At(layer.m_ObjShare, -600, -400);
		layer.m_ObjRate = global::Build.Button("ObjRate", go).gameObject;
		At(layer.m_ObjRate, -200, -400);
		layer.m_ObjSetting = global::Build.Button("ObjSetting", go).gameObject;
		At(layer.m_ObjSetting, 200, -400);
		layer.m_ObjShop = global::Build.Button("ObjShop", go).gameObject;
		At(layer.m_ObjShop, 600, -400);
		layer.m_Button_Quit = global::Build.Button("Button_Quit", go).gameObject;
		At(layer.m_Button_Quit, 860, 440);

		layer.m_Title_EN = global::Build.Sprite("Title_EN", go, "Title_EN").gameObject;
		At(layer.m_Title_EN, 0, 380);
		// Both titles overlap at (0, 380); the same holds for Obj_EN and Obj_CN in the level
		// layer.
		layer.m_Title_CN = global::Build.Sprite("Title_CN", go, "Title_CN").gameObject;
		At(layer.m_Title_CN, 0, 380);

		RecommendButtons(go);

		GameObject userObj = global::Build.Obj("MainLayerUserID", go);
		At(userObj, -700, 480);
		MainLayerUserID user = userObj.AddComponent<MainLayerUserID>();
		user._LabelUserID = global::Build.Label("LabelUserID", userObj);

		return go;
	}

	static GameObject BuildModeLayer(GameObject parent)
	{
		GameObject go = global::Build.Obj("ModeLayer", parent);
		ModeLayer layer = go.AddComponent<ModeLayer>();

		// Normal, Kids, Fun, Baby, then the buy-all item; ModeItem sets each x itself.
		float[] ys = { 150, 150, -150, -150, -400 };
		layer.m_ModeItems = new ModeItem[ys.Length];
		for (int i = 0; i < ys.Length; i++)
		{
			UIButton button = global::Build.Button("ModeItem" + i, go);
			At(button.gameObject, 0, ys[i]);
			ModeItem item = button.gameObject.AddComponent<ModeItem>();
			item.m_Button = button;
			item.m_SpriteLock = global::Build.Sprite("SpriteLock", button.gameObject, "Lock");
			layer.m_ModeItems[i] = item;
		}
		return go;
	}

	static GameObject BuildLevelLayer(GameObject parent)
	{
		GameObject go = global::Build.Obj("LevelLayer", parent);
		LevelLayer layer = go.AddComponent<LevelLayer>();

		layer.m_ButtonPre = global::Build.Button("ButtonPre", go);
		At(layer.m_ButtonPre.gameObject, -860, 0);
		layer.m_ButtonNext = global::Build.Button("ButtonNext", go);
		At(layer.m_ButtonNext.gameObject, 860, 0);

		// The scroll panel's clip width (finalClipRegion.z) is the page width.
		GameObject scroll = global::Build.Obj("ScrollView", go);
		UIPanel panel = scroll.AddComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		panel.baseClipRegion = new Vector4(0, 0, 1500, 600);
		layer.m_UIScrollView = scroll.AddComponent<UIScrollView>();
		layer.m_GridObj = global::Build.Obj("Grid", scroll);

		layer.m_PrefabOfLevel = BuildLevelButtonPrefab();

		layer.m_Obj_EN = global::Build.Sprite("Obj_EN", go, "Levels_EN").gameObject;
		At(layer.m_Obj_EN, 0, 380);
		layer.m_Obj_CN = global::Build.Sprite("Obj_CN", go, "Levels_CN").gameObject;
		At(layer.m_Obj_CN, 0, 380);

		RecommendButtons(go);
		return go;
	}

	// The level button template that LevelLayer copies ten times (a prefab: outside the scene tree).
	static GameObject BuildLevelButtonPrefab()
	{
		// With no parent, the template keeps the default layer given to new objects. LevelScene's
		// template differs: it copies its layer from the layer object.
		UIButton button = global::Build.Button("PrefabOfLevel", null);
		GameObject go = button.gameObject;
		LevelButton levelButton = go.AddComponent<LevelButton>();
		levelButton.m_Button = button;
		levelButton.m_SpriteNum = global::Build.Sprite("SpriteNum", go);
		levelButton.m_SpriteLock = global::Build.Sprite("SpriteLock", go, "Lock");
		levelButton.m_SpriteFree = global::Build.Sprite("SpriteFree", go, "Free");
		levelButton.m_LabelScore = global::Build.Label("LabelScore", go);
		// The score and time labels both stay at the template's origin.
		levelButton.m_LabelTime = global::Build.Label("LabelTime", go);
		levelButton.m_Stars = new UISprite[3];
		for (int i = 0; i < levelButton.m_Stars.Length; i++)
		{
			levelButton.m_Stars[i] = global::Build.Sprite("Star" + i, go, "Star");
			// (i - 1) * 60 places the stars at x -60, 0 and 60, 100 below the button's centre.
			At(levelButton.m_Stars[i].gameObject, (i - 1) * 60, -100);
		}
		return global::Build.Prefab(go);
	}

	static GameObject BuildUpgateLayer(GameObject parent)
	{
		GameObject go = global::Build.Obj("UpgateLayer", parent);
		UpgateLayer layer = go.AddComponent<UpgateLayer>();

		// Kids, Fun, Baby, everything, rewind, remove ads (UpgateLayer gives each its part).
		layer.m_UpgateItems = new UpgateItem[6];
		for (int i = 0; i < layer.m_UpgateItems.Length; i++)
		{
			UIButton button = global::Build.Button("UpgateItem" + i, go);
			// Same grid as LevelScene's UpgateLayer: x -500, 0 and 500, in a row at y 150 for
			// items 0 to 2 and at -200 for items 3 to 5.
			At(button.gameObject, (i % 3 - 1) * 500, i < 3 ? 150 : -200);
			UpgateItem item = button.gameObject.AddComponent<UpgateItem>();
			item.m_Button = button;
			item.m_SpriteBought = global::Build.Sprite("SpriteBought", button.gameObject, "Bought");
			layer.m_UpgateItems[i] = item;
		}
		return go;
	}

	static GameObject BuildSettingLayer(GameObject parent)
	{
		GameObject go = global::Build.Obj("SettingLayer", parent);
		SettingLayer layer = go.AddComponent<SettingLayer>();

		layer.m_ButtonClose = global::Build.Button("ButtonClose", go);
		At(layer.m_ButtonClose.gameObject, 500, 300);
		layer.m_ButtonSound = global::Build.Button("ButtonSound", go);
		At(layer.m_ButtonSound.gameObject, -200, 200);
		layer.m_ButtonQuality = global::Build.Button("ButtonQuality", go);
		At(layer.m_ButtonQuality.gameObject, 200, 200);

		// The on child names, one space for the direction buttons and two spaces and a dash for
		// the mode buttons, are the same strings PauseLayer uses in LevelScene.
		layer.m_ButtonLeft = ControlButton<ButtonControlDirection>("ButtonLeft", go, "Sprite On", -200, 0);
		layer.m_ButtonRight = ControlButton<ButtonControlDirection>("ButtonRight", go, "Sprite On", 200, 0);

		layer.m_ButtonButtons = ControlButton<ButtonControlMode>("ButtonButtons", go, "Sprite  -On", -300, -200);
		layer.m_ButtonTilt = ControlButton<ButtonControlMode>("ButtonTilt", go, "Sprite  -On", 0, -200);
		layer.m_ButtonWheel = ControlButton<ButtonControlMode>("ButtonWheel", go, "Sprite  -On", 300, -200);
		return go;
	}

	static GameObject BuildUnLockLayer(GameObject parent)
	{
		GameObject go = global::Build.Obj("UnLockLayer", parent);
		UnLockLayer layer = go.AddComponent<UnLockLayer>();

		layer.m_ButtonClose = global::Build.Button("ButtonClose", go);
		At(layer.m_ButtonClose.gameObject, 400, 250);
		// UnLockLayer places these four when it opens.
		layer.m_ButtonFree = global::Build.Button("ButtonFree", go);
		layer.m_ButtonBuy = global::Build.Button("ButtonBuy", go);
		layer.m_SpriteFree = global::Build.Sprite("SpriteFree", go, "UnLock_Free");
		layer.m_SpriteBuy = global::Build.Sprite("SpriteBuy", go, "UnLock_Buy");
		return go;
	}

	// A button like Build.Button but of a UIButton subclass, with the "on" mark child it looks up.
	static T ControlButton<T>(string name, GameObject parent, string onName, float x, float y) where T : UIButton
	{
		// Build.Sprite sets the sprite name to the object's name, so each button shows the art
		// named after itself.
		GameObject go = global::Build.Sprite(name, parent, name).gameObject;
		At(go, x, y);
		global::Build.Box(go, new Vector3(100, 100, 1), true);
		// The subclass component goes on after the sprite and the trigger box, and only then is
		// the on child made.
		T button = go.AddComponent<T>();
		global::Build.Sprite(onName, go, "On");
		return button;
	}

	// The two recommended-game buttons of a layer (found there with GetComponentsInChildren).
	static void RecommendButtons(GameObject parent)
	{
		for (int i = 0; i < 2; i++)
		{
			GameObject go = global::Build.Obj("GameRecommendButton" + i, parent);
			// Two buttons at x 700, one at y 150 and the other at y -100.
			At(go, 700, 150 - i * 250);
			// A 150 by 150 trigger, larger than the 100 by 100 box of the other buttons.
			global::Build.Box(go, new Vector3(150, 150, 1), true);
			// The icon is the button's own widget: the button fades its own object in.
			GameRecommendButton button = go.AddComponent<GameRecommendButton>();
			// The texture is added after GameRecommendButton, on the same object, and stored in
			// its m_Texture.
			button.m_Texture = go.AddComponent<UITexture>();
		}
	}

	static void At(GameObject go, float x, float y)
	{
		// z is set to 0 for every object placed this way.
		go.transform.localPosition = new Vector3(x, y, 0);
	}
}
