/*
 * Builds one level's whole hierarchy in three steps: the GUI, the Player with the prefab templates
 * it copies, and the world objects. The level number picks the car mode, and with it whether the
 * player gets a truck with a trailer or a single car. Every helper creates objects through
 * Build.Obj, which copies the parent's layer, so a layer set on a parent before its children are
 * made covers the whole subtree. The positioned helpers at the end place each new object by its
 * parent-local coordinates.
 */
using UnityEngine;

/// <summary>
/// Builds a level scene (level1..level30, level5_smallcar) as its scene file would: the game UI
/// (GameGUI with the HUD and the pop-ups), the Player with its prefabs, the guide path, a barrier,
/// the parking place, an obstacle, a defeat zone, the light and the day and night objects.
/// Layout on the ground (x, z): the car starts at the origin facing +z; path points at z 10, 20, 30,
/// the barrier at z 40, the parking place at z 60, the obstacle at (15, 10), the defeat zone at (-15, 10).
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// Layer index for every body that Car builds. It is set by number, while the UI and CarIn
	/// layers are looked up by name.
	/// </summary>
	const int PlayerCar = 8;

	public static void Build(int number)
	{
		BuildGUI();
		// Integer division groups levels by ten: levels 1 to 10 give mode 0, 11 to 20 mode 1 and
		// 21 to 30 mode 2. For level 15, 14 / 10 = 1.
		BuildPlayer((CarMode)((number - 1) / 10));
		BuildWorld();
	}

	// ---- UI -----------------------------------------------------------------------------------

	static void BuildGUI()
	{
		// The root is on the UI layer and everything made under it inherits that layer, so the
		// root's camera, whose mask holds only that layer, draws the whole GUI.
		GameObject root = global::Build.UIRoot("GameGUI");
		global::Build.Background(root);
		Obj("GameStateManager", root).AddComponent<GameStateManager>();
		GameObject managerObj = Obj("GameUIManager", root);
		GameUIManager manager = managerObj.AddComponent<GameUIManager>();
		manager.m_TextureShade = global::Build.Texture("TextureShade", managerObj);
		// GameUIManager indexes this array in this order, from GameLayer at 0 to UpgateLayer at 8.
		// Each builder parents its layer under GameUIManager, after TextureShade.
		manager.m_AllLayers = new GameObject[] {
			GameLayer(managerObj), PauseLayer(managerObj), RePlayLayer(managerObj), CrashLayer(managerObj),
			FinishLayer(managerObj), HelpLayer(managerObj), LevelLayer(managerObj), UnLockLayer(managerObj),
			UpgateLayer(managerObj)
		};
	}

	static GameObject GameLayer(GameObject parent)
	{
		GameObject go = Obj("GameLayer", parent);
		GameLayer layer = go.AddComponent<GameLayer>();

		GameObject countObj = Obj("GameLayerCountDown", go, 0, 480);
		layer.m_GameLayerCountDown = countObj.AddComponent<GameLayerCountDown>();
		layer.m_GameLayerCountDown.m_LabelTime = global::Build.Label("LabelTime", countObj, "00:00:00");

		GameObject protObj = Obj("LayerProtection", go, 0, 380);
		layer.m_LayerProtection = protObj.AddComponent<GameLayerProtection>();
		layer.m_LayerProtection.m_SpriteRound = global::Build.Sprite("SpriteRound", protObj, "Round");

		GameObject mirrorObj = Obj("GameLayerMirror", go);
		layer.m_GameLayerMirror = mirrorObj.AddComponent<GameLayerMirror>();
		layer.m_GameLayerMirror.m_ButtonMirrorLeft = Button("ButtonMirrorLeft", mirrorObj, -700, 380);
		layer.m_GameLayerMirror.m_ButtonMirrorRight = Button("ButtonMirrorRight", mirrorObj, 700, 380);

		GameObject parkObj = Obj("GameLayerParking", go, 0, 300);
		layer.m_GameLayerParking = parkObj.AddComponent<GameLayerParking>();
		// Neither this slider nor its SliderParkingPre child gets a collider, so Host's click,
		// press and drag commands refuse it, and only code changes its value.
		UISlider slider = Obj("SliderParking", parkObj).AddComponent<UISlider>();
		slider.value = 0f;
		layer.m_GameLayerParking.m_SliderParking = slider;
		layer.m_GameLayerParking.m_SliderParkingPre = global::Build.Sprite("SliderParkingPre", slider.gameObject, "ParkingPre");

		layer.m_ButtonPause = Button("ButtonPause", go, 860, 440);
		layer.m_ButtonView = Button("ButtonView", go, 700, 440);
		layer.m_LabelCountDown = global::Build.Label("LabelCountDown", go, "3");
		return go;
	}

	static GameObject PauseLayer(GameObject parent)
	{
		GameObject go = Obj("PauseLayer", parent);
		PauseLayer layer = go.AddComponent<PauseLayer>();
		layer.m_ButtonClose = Button("ButtonClose", go, 500, 350);
		layer.m_ButtonContinue = Button("ButtonContinue", go, -400, 200);
		layer.m_ButtonRetry = Button("ButtonRetry", go, -200, 200);
		layer.m_ButtonMenu = Button("ButtonMenu", go, 0, 200);
		layer.m_ButtonLevels = Button("ButtonLevels", go, 200, 200);
		layer.m_ButtonHelp = Button("ButtonHelp", go, 400, 200);
		layer.m_ButtonRemoveAds = Button("ButtonRemoveAds", go, 0, -400);
		// The on child names differ: two spaces and a dash for these mode buttons, one space for
		// the two direction buttons below. MainScene's SettingLayer uses the same strings.
		layer.m_ButtonButtons = Button<ButtonControlMode>("ButtonButtons", go, "Sprite  -On", -300, -200);
		layer.m_ButtonTilt = Button<ButtonControlMode>("ButtonTilt", go, "Sprite  -On", 0, -200);
		layer.m_ButtonWheel = Button<ButtonControlMode>("ButtonWheel", go, "Sprite  -On", 300, -200);
		layer.m_ButtonLeft = Button<ButtonControlDirection>("ButtonLeft", go, "Sprite On", -200, -50);
		layer.m_ButtonRight = Button<ButtonControlDirection>("ButtonRight", go, "Sprite On", 200, -50);
		layer.m_ButtonSound = Button("ButtonSound", go, -200, 80);
		layer.m_ButtonQuality = Button("ButtonQuality", go, 200, 80);
		return go;
	}

	static GameObject RePlayLayer(GameObject parent)
	{
		GameObject go = Obj("GameRePlayLayer", parent);
		GameRePlayLayer layer = go.AddComponent<GameRePlayLayer>();
		layer.m_ButtonPre = Button("ButtonPre", go, -400, -400);
		layer.m_ButtonNext = Button("ButtonNext", go, 400, -400);
		layer.m_ButtonResume = Button("ButtonResume", go, 0, -250);
		GameObject sliderObj = Obj("Slider", go, 0, -400);
		layer.m_Slider = sliderObj.AddComponent<UISlider>();
		// UISlider reports changes by calling functionName on eventReceiver, so this string has to
		// match the method on GameRePlayLayer exactly as written.
		layer.m_Slider.eventReceiver = go;
		layer.m_Slider.functionName = "OnSlidercChange";
		layer.m_SliderFull = global::Build.Sprite("SliderFull", sliderObj, "SliderFull");
		layer.m_SliderThumb = global::Build.Sprite("SliderThumb", sliderObj, "SliderThumb");
		// The 60 by 60 trigger box makes the thumb tappable. A drag aimed at SliderThumb passes
		// Tappable there and then finds m_Slider on the parent Slider object.
		global::Build.Box(layer.m_SliderThumb.gameObject, new Vector3(60, 60, 1), true);
		return go;
	}

	static GameObject CrashLayer(GameObject parent)
	{
		GameObject go = Obj("GameCrashLayer", parent);
		GameCrashLayer layer = go.AddComponent<GameCrashLayer>();
		layer.m_ButtonRetry = Button("ButtonRetry", go, -300, -200);
		layer.m_ButtonMenu = Button("ButtonMenu", go, -100, -200);
		layer.m_ButtonRelive = Button("ButtonRelive", go, 100, -200);
		layer.m_ButtonRewind = Button("ButtonRewind", go, 300, -200);
		return go;
	}

	static GameObject FinishLayer(GameObject parent)
	{
		GameObject go = Obj("GameFinishLayer", parent);
		GameFinishLayer layer = go.AddComponent<GameFinishLayer>();
		layer.m_SpriteTitle = global::Build.Sprite("SpriteTitle", go, "Title_Pass");
		// Build.Sprite leaves a new sprite at its parent's origin, so the title is placed
		// afterwards.
		layer.m_SpriteTitle.transform.localPosition = new Vector3(0, 380, 0);
		// The result labels and stars are all children of ObjResult, so they move and activate
		// together with it.
		layer.m_ObjResult = Obj("ObjResult", go);
		layer.m_LabelTime = Label("LabelTime", layer.m_ObjResult, -200, 150);
		layer.m_LabelScore = Label("LabelScore", layer.m_ObjResult, 200, 150);
		layer.m_LabelBestTime = Label("LabelBestTime", layer.m_ObjResult, -200, 50);
		layer.m_LabelBestScore = Label("LabelBestScore", layer.m_ObjResult, 200, 50);
		layer.m_Stars = Stars(layer.m_ObjResult, 260);
		layer.m_ButtonNext = Button("ButtonNext", go, 400, -200);
		layer.m_ButtonRetry = Button("ButtonRetry", go, 200, -200);
		layer.m_ButtonMenu = Button("ButtonMenu", go, 0, -200);
		layer.m_ButtonLevels = Button("ButtonLevels", go, -200, -200);
		layer.m_ButtonShop = Button("ButtonShop", go, -400, -200);
		return go;
	}

	static GameObject HelpLayer(GameObject parent)
	{
		GameObject go = Obj("GameHelpLayer", parent);
		go.AddComponent<GameHelpLayer>().m_ButtonClose = Button("ButtonClose", go, 500, 350);
		global::Build.Sprite("SpriteHelp", go, "Help");
		return go;
	}

	static GameObject LevelLayer(GameObject parent)
	{
		GameObject go = Obj("GameLevelLayer", parent);
		GameLevelLayer layer = go.AddComponent<GameLevelLayer>();
		layer.m_ButtonPre = Button("ButtonPre", go, -860, 0);
		layer.m_ButtonNext = Button("ButtonNext", go, 860, 0);
		layer.m_ButtonClose = Button("ButtonClose", go, 860, 440);
		// The scroll panel's clip width (finalClipRegion.z) is the page width.
		GameObject scroll = Obj("ScrollView", go);
		UIPanel panel = scroll.AddComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		// The window is 1500 by 600 and centred on the panel, so Host.OffScreen refuses a level
		// button whose pivot lies more than 750 to either side of the centre or more than 300
		// above or below it.
		panel.baseClipRegion = new Vector4(0, 0, 1500, 600);
		layer.m_UIScrollView = scroll.AddComponent<UIScrollView>();
		layer.m_GridObj = Obj("Grid", scroll);

		// The level button template, an asset of its own: the tap reaches GameLevelButton.OnClick.
		UIButton button = Button("LevelButton", null, 0, 0);
		GameObject prefab = button.gameObject;
		// Made with no parent, the template starts on the default layer. Copying GameLevelLayer's
		// layer, the UI layer inherited from GameGUI, before its children are made puts the whole
		// template on the UI camera's layer.
		prefab.layer = go.layer;
		GameLevelButton levelButton = prefab.AddComponent<GameLevelButton>();
		levelButton.m_Button = button;
		levelButton.m_SpriteNum = global::Build.Sprite("SpriteNum", prefab);
		levelButton.m_SpriteLock = global::Build.Sprite("SpriteLock", prefab, "Lock");
		levelButton.m_SpriteFree = global::Build.Sprite("SpriteFree", prefab, "Free");
		levelButton.m_LabelTime = Label("LabelTime", prefab, 0, -60);
		levelButton.m_LabelScore = Label("LabelScore", prefab, 0, -140);
		// The stars sit at y -100, between the time label at -60 and the score label at -140.
		levelButton.m_Stars = Stars(prefab, -100);
		// Build.Prefab hands the finished template to EngineHost.MakePrefab, and GameLevelLayer
		// keeps what that returns.
		layer.m_PrefabOfLevel = global::Build.Prefab(prefab);
		return go;
	}

	static GameObject UnLockLayer(GameObject parent)
	{
		GameObject go = Obj("GameUnLockLayer", parent);
		GameUnLockLayer layer = go.AddComponent<GameUnLockLayer>();
		layer.m_ButtonClose = Button("ButtonClose", go, 400, 250);
		// GameUnLockLayer places these four when it opens.
		layer.m_ButtonFree = Button("ButtonFree", go, 0, 0);
		layer.m_ButtonBuy = Button("ButtonBuy", go, 0, 0);
		layer.m_SpriteFree = global::Build.Sprite("SpriteFree", go, "UnLock_Free");
		layer.m_SpriteBuy = global::Build.Sprite("SpriteBuy", go, "UnLock_Buy");
		return go;
	}

	static GameObject UpgateLayer(GameObject parent)
	{
		GameObject go = Obj("GameUpgateLayer", parent);
		GameUpgateLayer layer = go.AddComponent<GameUpgateLayer>();
		// Kids, Fun, Baby, everything, rewind, remove ads (GameUpgateLayer gives each its part).
		layer.m_UpgateItems = new UpgateItem[6];
		for (int i = 0; i < layer.m_UpgateItems.Length; i++)
		{
			// i % 3 - 1 gives -1, 0 and 1, so each row has x -500, 0 and 500. Items 0 to 2 form
			// the row at y 150 and items 3 to 5 the row at -200; item 4 gets (4 % 3 - 1) * 500 = 0
			// and y -200.
			UIButton button = Button("UpgateItem" + i, go, (i % 3 - 1) * 500, i < 3 ? 150 : -200);
			UpgateItem item = button.gameObject.AddComponent<UpgateItem>();
			item.m_Button = button;
			item.m_SpriteBought = global::Build.Sprite("SpriteBought", button.gameObject, "Bought");
			layer.m_UpgateItems[i] = item;
		}
		layer.m_ButtonClose = Button("ButtonClose", go, 860, 440);
		return go;
	}

	// ---- the player and its prefabs -----------------------------------------------------------

	static void BuildPlayer(CarMode carMode)
	{
		Player player = Obj("Player").AddComponent<Player>();
		player.carMode = carMode;
		player.PlayerCarPosition = Obj("PlayerCarPosition").transform;

		GameObject camera = Obj("PlayerCamera");
		// The mask sets every bit except those of the UI and CarIn layers, so this camera draws
		// the world but not the GUI.
		camera.AddComponent<Camera>().cullingMask = ~((1 << LayerMask.NameToLayer("UI")) | (1 << LayerMask.NameToLayer("CarIn")));
		camera.AddComponent<FollowCamera>();
		player.PlayerCameraPerfab = global::Build.Prefab(camera).transform;

		Transform car, mode;
		// A truck gets two bodies under one parent, and only the truck is driven. The trailer sits
		// at z -7.5, which leaves 1.25 between the truck's rear at -2.25 and the trailer's front
		// at -3.5. The mode template repeats that layout with tyre transforms only.
		if (carMode == CarMode.Truck)
		{
			GameObject parent = Obj("TruckAndTrailer");
			Car("Truck", parent, new Vector3(2.4f, 2f, 4.5f), 0, true);
			Car("Trailer", parent, new Vector3(2.4f, 2f, 8f), -7.5f, false);
			car = global::Build.Prefab(parent).transform;
			GameObject modeParent = Obj("TruckAndTrailerMode");
			PlayerCarMode truck = ModeBody<PlayerCarMode>("Truck", modeParent, 0);
			// Wheels returns tyre transforms, so a mode's wheels are the Tyre objects. With
			// physics false they carry no Wheel component.
			truck.wheels = Wheels(Obj("Wheels", truck.gameObject), 4.5f, false);
			PlayerTrailerMode trailer = ModeBody<PlayerTrailerMode>("Trailer", modeParent, -7.5f);
			trailer.wheels = Wheels(Obj("Wheels", trailer.gameObject), 8f, false);
			mode = global::Build.Prefab(modeParent).transform;
		}
		else
		{
			car = global::Build.Prefab(Car("Car", null, new Vector3(2f, 1.5f, 4f), 0, true)).transform;
			GameObject modeObj = Obj("CarMode");
			modeObj.AddComponent<PlayerCarMode>().wheels = Wheels(Obj("Wheels", modeObj), 4f, false);
			mode = global::Build.Prefab(modeObj).transform;
		}
		// Chained assignment: the baby prefabs are the same templates as the normal ones.
		player.PlayerCarPerfab = player.PlayerCarBabyPerfab = car;
		player.PlayerCarModePerfab = player.PlayerCarBabyModePerfab = mode;
		player.PlayerControllerPerfab = Controller();

		GameObject skid = Obj("Skidmarks");
		skid.AddComponent<Skidmarks>();
		player.PlayerSkidmarksPerfab = global::Build.Prefab(skid).transform;

		GameObject flare = Obj("ProFlareSetup");
		GameObject flareCamera = Obj("ProFlareCamera", flare);
		flareCamera.AddComponent<Camera>();
		Obj("ProFlareBatch (MegaAtlas)", flareCamera).AddComponent<ProFlareBatch>();
		player.ProFlareSetup = global::Build.Prefab(flare).transform;
	}

	// A physics body on the PlayerCar layer at z along its parent: Rigidbody, BoxCollider, Axles with
	// the wheels of its "Wheels" child; the driven one also has CarDynamics and the interior.
	static GameObject Car(string name, GameObject parent, Vector3 size, float z, bool driven)
	{
		GameObject go = Obj(name, parent, 0, 0, z);
		// The layer is set before any child is made, so the wheels, CarIn and the mirror cameras
		// all inherit PlayerCar through Build.Obj.
		go.layer = PlayerCar;
		go.AddComponent<Rigidbody>();
		global::Build.Box(go, size, false);
		Axles axles = go.AddComponent<Axles>();
		GameObject wheels = Obj("Wheels", go);
		Wheels(wheels, size.z, true);
		// Wheels added a Wheel component to each of the four, and includeInactive true gathers
		// them whatever their active state.
		axles.allWheels = wheels.GetComponentsInChildren<Wheel>(true);
		if (!driven)
		{
			// The trailer stops here without CarDynamics, which is how Host.Move tells it apart
			// from the driven body.
			return go;
		}
		go.AddComponent<CarDynamics>();
		GameObject carIn = Obj("CarIn", go);
		Obj("CarInPoint", carIn, -0.4f, 0.5f, 0.2f);
		Obj("LeftMirrorCamera", carIn, -1f, 0.5f, 0.5f).AddComponent<Camera>();
		Obj("RightMirrorCamera", carIn, 1f, 0.5f, 0.5f).AddComponent<Camera>();
		return go;
	}

	// Four wheels, each with its tyre model as child 0; returns the tyres.
	static Transform[] Wheels(GameObject parent, float length, bool physics)
	{
		Transform[] tyres = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Even indices go left (x -1) and odd ones right (x 1); 0 and 1 are at the front at
			// +0.35 of the length, 2 and 3 at the rear. For length 4 the axles sit at z 1.4 and
			// -1.4.
			GameObject wheel = Obj("Wheel" + i, parent, i % 2 == 0 ? -1f : 1f, -0.4f, (i < 2 ? 0.35f : -0.35f) * length);
			if (physics)
			{
				wheel.AddComponent<Wheel>();
			}
			tyres[i] = Obj("Tyre", wheel).transform;
		}
		return tyres;
	}

	static T ModeBody<T>(string name, GameObject parent, float z) where T : Component
	{
		return Obj(name, parent, 0, 0, z).AddComponent<T>();
	}

	// The touch controls, far above the level so their colliders never meet the car.
	static Transform Controller()
	{
		// The layer goes to UI before the groups and buttons are made, so all of them inherit it.
		GameObject go = Obj("PlayerController", null, 0, 40000);
		go.layer = LayerMask.NameToLayer("UI");
		TouchUIManager touch = go.AddComponent<TouchUIManager>();
		// The three control groups share one spot at y -300 under this object, and in each group
		// gas and brake sit at x 1100 and 900.
		touch.m_ControlButtons = Obj("ControlButtons", go, 0, -300);
		touch.m_ButtonsGas = Button("ButtonsGas", touch.m_ControlButtons, 1100, 0);
		touch.m_ButtonsBrake = Button("ButtonsBrake", touch.m_ControlButtons, 900, 0);
		touch.m_ButtonsLeft = Button("ButtonsLeft", touch.m_ControlButtons, -150, 0);
		touch.m_ButtonsRight = Button("ButtonsRight", touch.m_ControlButtons, 150, 0);
		touch.m_ControlTilt = Obj("ControlTilt", go, 0, -300);
		touch.m_TiltGas = Button("TiltGas", touch.m_ControlTilt, 1100, 0);
		touch.m_TiltBrake = Button("TiltBrake", touch.m_ControlTilt, 900, 0);
		touch.m_ControlWheel = Obj("ControlWheel", go, 0, -300);
		touch.m_WheelLeft = Button("WheelLeft", touch.m_ControlWheel, -100, 0);
		touch.m_WheelRight = Button("WheelRight", touch.m_ControlWheel, 100, 0);
		touch.m_WheelGas = Button("WheelGas", touch.m_ControlWheel, 1100, 0);
		touch.m_WheelBrake = Button("WheelBrake", touch.m_ControlWheel, 900, 0);
		return global::Build.Prefab(go).transform;
	}

	// ---- the level ----------------------------------------------------------------------------

	static void BuildWorld()
	{
		GameObject pathObj = Obj("PathManager");
		PathManagerNew path = pathObj.AddComponent<PathManagerNew>();
		path.GreenDown_Material = new Material("GreenDown");
		path.GreenUV_Material = new Material("GreenUV");
		path.RedDown_Material = new Material("RedDown");
		path.RedUV_Material = new Material("RedUV");
		for (int i = 0; i < 3; i++)
		{
			GameObject pointObj = Obj("PathPoint" + i, pathObj, 0, 0, 10 * (i + 1));
			PathPointNew point = pointObj.AddComponent<PathPointNew>();
			point.pathIndex = i;
			// Each point is a 4 by 2 by 1 trigger, thin along the path, so the car passes through
			// it rather than striking it.
			global::Build.Box(pointObj, new Vector3(4, 2, 1), true);
			// Every point starts with the red materials; the green pair is only held by
			// PathManagerNew.
			point.cubeDown = Render(Obj("cubeDown", pointObj), path.RedDown_Material);
			point.cubeUV = Render(Obj("cubeUV", pointObj), path.RedUV_Material);
		}

		GameObject baluster = Obj("Baluster", null, 0, 0, 40);
		baluster.AddComponent<BalusterManager>();
		// The barrier's 6 by 3 by 2 box is a trigger, so it does not stop the car physically.
		global::Build.Box(baluster, new Vector3(6, 3, 2), true);
		Obj("Arm", baluster, -2.5f, 1f, 0);

		GameObject place = Obj("ParkingPlace", null, 0, 0, 60);
		place.AddComponent<PlayerCarTriggers>();
		// A 3 by 5 footprint: the 2 by 4 car fits with 0.5 to spare on each side, and the 4.5-long
		// truck fits too, but the 8-long trailer does not.
		global::Build.Box(place, new Vector3(3, 2, 5), true);
		GameObject border = Obj("ParkingBorder", place);
		border.AddComponent<ParkingBorder>();
		Render(border, new Material("ParkingBorder"));

		global::Build.Box(Obj("Obstacle", null, 15, 0, 10), new Vector3(3, 2, 3), false);
		GameObject defeat = Obj("DefeatZone", null, -15, 0, 10);
		// The defeat zone is marked by its Defeat tag and has a 4 by 4 trigger, mirroring the
		// solid obstacle across x.
		defeat.tag = "Defeat";
		global::Build.Box(defeat, new Vector3(4, 2, 4), true);

		GameObject light = Obj("Directional light", null, 0, 50, 0);
		light.transform.rotation = Quaternion.Euler(50, -30, 0);
		light.AddComponent<Light>();
		Obj("DaySky").tag = "Day";
		Obj("NightSky").tag = "Night";
		GameObject lamps = Obj("NightLamps");
		lamps.tag = "Night";
		lamps.AddComponent<Light>();
	}

	static Transform Render(GameObject go, Material material)
	{
		go.AddComponent<Renderer>().sharedMaterial = material;
		return go.transform;
	}

	// ---- small helpers ------------------------------------------------------------------------

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = global::Build.Obj(name, parent);
		// Build.Obj parents without keeping world position, so this position is relative to the
		// parent, or is the world position when there is no parent.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static UIButton Button(string name, GameObject parent, float x, float y)
	{
		UIButton button = global::Build.Button(name, parent);
		button.transform.localPosition = new Vector3(x, y, 0);
		return button;
	}

	// A button like Build.Button of a UIButton subclass, with the "on" mark child it looks up.
	static T Button<T>(string name, GameObject parent, string onName, float x, float y) where T : UIButton
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<UISprite>().spriteName = name;
		global::Build.Box(go, new Vector3(100, 100, 1), true);
		T button = go.AddComponent<T>();
		// The on mark is a child sprite named onName that shows sprite On. It is made last, so it
		// stays at the button's origin.
		global::Build.Sprite(onName, go, "On");
		return button;
	}

	static UILabel Label(string name, GameObject parent, float x, float y)
	{
		UILabel label = global::Build.Label(name, parent);
		label.transform.localPosition = new Vector3(x, y, 0);
		return label;
	}

	static UISprite[] Stars(GameObject parent, float y)
	{
		UISprite[] stars = new UISprite[3];
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i] = global::Build.Sprite("Star" + i, parent, "Star");
			stars[i].transform.localPosition = new Vector3((i - 1) * 60, y, 0);
		}
		return stars;
	}
}
