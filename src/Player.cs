/*
 * Owns the player's vehicle for one scene. It builds the drivable car, or a truck and trailer
 * split out of one container prefab, plus the follow camera, touch controller, skidmarks and
 * lens-flare rig, and wires them together. While GameConfig.PlayerState is Play it records a
 * ReplayInformation snapshot every physics step. For a replay or a level-up it swaps the physical
 * car for a display-only copy that replay frames are applied to, and EndReplay rebuilds the
 * physical car where that copy stands. Camera views change through ChangeView, which also toggles
 * the in-car object and mirror UI.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    public Transform        PlayerCameraPerfab             =null;
    public Transform        PlayerCarPerfab                =null;
    public Transform        PlayerCarModePerfab            =null;
    public Transform        PlayerCarBabyPerfab             =null;
    public Transform        PlayerCarBabyModePerfab         =null;
    public Transform        PlayerCarPosition              =null;
    public Transform        PlayerControllerPerfab         =null;
    public Transform        PlayerSkidmarksPerfab          =null;

    public Transform        ProFlareSetup                   =null;
    private Transform       ProFlareSetupTransform          =null;
    public ProFlareBatch    proFlareBatch                   =null;

    public float cameraMinDis = 10f;
    public float cameraMaxDis = 40f;
    public float cameraDis = 15f;
    public float CameraX = 0f;
    public float CameraY = 30f;

    /// <summary>
    /// When true, ChangeView also swaps the camera's culling bits between the CarOut and CarIn
    /// layers.
    /// </summary>
    public bool isHaveCarInMode = false;
   
    private static Player _instance = null;

    /// <summary>
    /// Returns null both before any Player has woken and after the last one is destroyed, because
    /// Unity's boolean test treats a destroyed object as false.
    /// </summary>
    public static Player Instance() {
        if (_instance) {
            return _instance;
        }
        return null;
    }
    /// <summary>
    /// Order matters: the car must exist before skidmarks are attached to its CarDynamics, and the
    /// follow camera must exist before the flare batch is switched to it. CreatePlayerCar runs
    /// while followCamera is still null, so its camera setup is skipped here and Start does that
    /// work instead.
    /// </summary>
    void Awake () {
        _instance = this;

        GameConfig.ComputNightLevel();

        // A fresh recorder for each scene load; FixedUpdate fills it and LaunchReplay reads from
        // it.
        _replay = new Replay();

        //create player car---------------------------------------------
        CreatePlayerCar(PlayerCarPosition.position, PlayerCarPosition.rotation);

        //create follow camera---------------------------------------------------------
        if (PlayerCameraPerfab)
        {
            this.PlayerCamera = Instantiate(this.PlayerCameraPerfab);
            this.followCamera = PlayerCamera.GetComponent<FollowCamera>();
        }

        //create player controller---------------------------------------------
        if (PlayerControllerPerfab)
        {
            this.PlayerController = Instantiate(PlayerControllerPerfab);
            this.controlManager = PlayerController.GetComponent<TouchUIManager>();
        }

        //create player skidmarks---------------------------------------------
        if (PlayerSkidmarksPerfab)
        {
            this.PlayerSkidmarks = Instantiate(PlayerSkidmarksPerfab,Vector3.zero,Quaternion.identity) as Transform;
            this.skidmarks = PlayerSkidmarks.GetComponent<Skidmarks>();
            if(this.skidmarks)
            {
                // Requires the car created above to carry a CarDynamics component.
                this.PlayerCar.GetComponent<CarDynamics>().skidmarks = this.skidmarks;

            }
        }

       


        dayNightManager = new DayNightManager();

        ////proflare anchor ------------------------------------------------------------!!!!!!!!!!!!!!!!!!!!!!!!!
        Instantiate(ProFlareSetup);
        // Finds the new instance by the name Unity gives a clone, which is the prefab name
        // followed by "(Clone)".
        ProFlareSetupTransform = GameObject.Find("ProFlareSetup(Clone)").transform;

        ProFlareBatch batch = ProFlareSetupTransform.GetComponentInChildren<ProFlareBatch>();

        GUILog.instance.Log("batch = " + batch);
        
        if (batch != null)
        { 
            GUILog.instance.Log("batch.FlareCamera = "+ batch.FlareCamera);
            GUILog.instance.Log("batch.GameCamera = "+ batch.GameCamera);

            // The flare camera comes from the batch's parent object, and the game camera is
            // switched to the follow camera. This needs PlayerCameraPerfab to be assigned, since
            // followCamera is otherwise null.
            batch.FlareCamera = batch.transform.parent.GetComponent<Camera>();

            batch.SwitchCamera(this.followCamera.transform.GetComponent<Camera>());

            GUILog.instance.Log("batch.GameCamera = "+ batch.GameCamera);

            batch.ForceRefresh();
        }

        tempDpi = MathTools.dpi;
    }

    private float tempDpi = 96;

    /// <summary>
    /// Start runs after every Awake, so the camera, controller and CarIn created there are all
    /// available for wiring.
    /// </summary>
    void Start () {

        //Follow Camera ------------------------------------------------------------
        if (this.followCamera)
        {
            //设置目标变量 
            this.followCamera.SetCurrentTarget(PlayerCar);
            this.followCamera.SetControllers(PlayerController);
            // CarIn is the child named CarIn that CreatePlayerCar looked up on the car; its
            // CarInPoint child is handed to the camera.
            this.followCamera.SetCarInPoint(CarIn.FindChild("CarInPoint"));
            this.followCamera.distMinLimit = cameraMinDis;
            this.followCamera.distMaxLimit = cameraMaxDis;

            //target可视设为 false
            this.CarIn.gameObject.SetActive(false);
        }
        if (GameObject.Find("GameGUI/Camera"))
        {
            EasyTouch.instance.enabledNGuiMode = true;
            EasyTouch.instance.nGUICameras.Add( GameObject.Find("GameGUI/Camera").GetComponent<Camera>() );
            // A one-bit mask that selects only the UI layer; if that were layer 8, the mask would
            // be 1 << 8 = 256.
            EasyTouch.instance.nGUILayers = 1 << LayerMask.NameToLayer("UI");

        }

        // Re-fetches the batch by its path under the instantiated rig, which overwrites any value
        // set in the public field.
        proFlareBatch = ProFlareSetupTransform.FindChild("ProFlareCamera/ProFlareBatch (MegaAtlas)").GetComponent<ProFlareBatch>();

        proFlareBatch.ForceRefresh();

        // GameConfig.NNight is read here, after Awake has already run ComputNightLevel.
        dayNightManager.SetIsNight(GameConfig.NNight,EffectLevel.Good);

        // The run starts paused, so no replay frames are recorded until the state becomes Play.
        GameConfig.PlayerState = PlayerState.Pause;

        PlayerControlConfig.playerInput.Reset();
        GameUIManager.callback_LoadFinish();

    }

	/// <summary>
	/// One ReplayInformation is stored per physics step while playing, so the replay length in
	/// frames equals the number of FixedUpdate ticks spent in Play. The Pause and Replay states
	/// record nothing.
	/// </summary>
	void FixedUpdate () {
        if (GameConfig.PlayerState == PlayerState.Play)
        {
            SaveCurrentFrameReplayInfomation();
        }
        
    }

    /// <summary>
    /// Only selects the forward gear; it does not touch PlayerState or the controls.
    /// </summary>
    public void GameStart()
    {
        PlayerControlConfig.playerInput.TargetGear = AutoMaticState.Forword;
       
        
    }

    public void GamePause()
    {
        controlManager.SetControlsActivated(false);
       
    }

    public void GameContinue()
    {
        controlManager.SetControlsActivated(true);
    }

    /// <summary>
    /// Drops all recorded frames, so the next run's replay starts empty.
    /// </summary>
    public void GameReStart()
    {
        _replay.Clear();
       
    }

    /// <summary>
    /// Takes the car out of gear and sets the brake input to 1, the value that ResetControllers
    /// later sets back to 0.
    /// </summary>
    public void GameOver()
    {
        PlayerControlConfig.playerInput.TargetGear = AutoMaticState.NULL;
        PlayerControlConfig.playerInput.BrakeInput = 1;
    }

    /// <summary>
    /// Freezes a finished run. It leaves the in-car view while CarIn still exists, puts a display
    /// copy at the car's pose, aims the camera at it and snaps it there, then destroys the physical
    /// car. The copy must be created before DestroyPlayerCar, because it reads PlayerCar's position
    /// and rotation.
    /// </summary>
    public void GameLevelUp()
    {
        if (followCamera.ViewState == ViewState.CARIN)
            ChangeView(ViewState.REAR);

        CreatePlayerCarMode();

        SetPlayerCarModeFollowCamera();

        followCamera.HardSetPositionRotation();

        DestroyPlayerCar();

        GameConfig.PlayerState = PlayerState.Pause;

        controlManager.SetControlsActivated(false);
    }


    /// <summary>
    /// With no trailer, the trailer pose is stored as the origin with an identity rotation and the
    /// trailer wheels as null, so every frame has the same fields.
    /// </summary>
    public void SaveCurrentFrameReplayInfomation()
    {
        Vector3  carPosition    = PlayerCar.position;
        Quaternion carRotation  = PlayerCar.rotation;

        
        Vector3 trailerPosition;
        Quaternion trailerRotation;
        if (PlayerTrailer)
        {
            trailerPosition = PlayerTrailer.position;
            trailerRotation = PlayerTrailer.rotation;
        }
        else
        {
            trailerPosition = Vector3.zero;
            trailerRotation = Quaternion.Euler(0,0,0);
        }
       
       Quaternion[] wheelsRotation  = GetWheelsRotation();

       Quaternion[] trailerWheelsRotation = GetTrailerWheelsRotation();

       // Copies the states element by element into a new array, so later changes to the manager's
       // array do not rewrite frames already stored.
       PathPointState[]  pathPointStates = new PathPointState[PathManagerNew.Instance().PathPointStates.Length];

       for (int i = 0; i < pathPointStates.Length; ++i)
       {
           pathPointStates[i]  = PathManagerNew.Instance().PathPointStates[i];
       }

       // Stays null when no BalusterManager is present.
       BalusterInfo[] balusterInfos = null;
        if(BalusterManager.Instance()!=null)
        {
            balusterInfos = BalusterManager.Instance().GetInfo();
        }

        ReplayInformation replayInformation = new ReplayInformation(carPosition,carRotation,trailerPosition,trailerRotation,wheelsRotation,trailerWheelsRotation,pathPointStates,PathManagerNew.Instance().uvScaleValue
            ,ParkingBorder.offsetShiftY,GameLayer.instance.m_GameLayerCountDown.Time,balusterInfos);

        _replay.AddReplayInformation(replayInformation);
    }
    /// <summary>
    /// Applies a frame to the display copies rather than the physical car, so it only has an effect
    /// after CreatePlayerCarMode; copies that do not exist are skipped. It also restores the path
    /// markers, their UV scale, the parking border offset, the countdown and the baluster data.
    /// </summary>
    public void LoadReplayInformation( ReplayInformation replayInformation){
      

        if (_playerCarMode)
        {
            this._playerCarMode.SetReplayInfo(replayInformation);
        }

        if (_playerTrailerMode)
        {
            this._playerTrailerMode.SetReplayInfo(replayInformation);
        }

        PathManagerNew.Instance().ResetPathPointsState(replayInformation.pathPointStates);
        PathManagerNew.Instance().uvScaleValue = replayInformation.pathPointUV;
        ParkingBorder.offsetShiftY = replayInformation.parkingPlaceUV;

        GameLayer.instance.m_GameLayerCountDown.Time = replayInformation.gameTime;

        if(BalusterManager.Instance()!= null)
        {
            BalusterManager.Instance().SetInfo(replayInformation.balusterInfos);
        }
    }
    /// <summary>
    /// Returns the local rotation of each wheel's first child, in Axles.allWheels order;
    /// PlayerCarMode.SetReplayInfo applies them back by the same index.
    /// </summary>
    public Quaternion[] GetWheelsRotation()
    {
        Quaternion[] wheelsRotation = null;

        int i = 0;

        wheelsRotation = new Quaternion[this.PlayerCarAxles.allWheels.Length];

        for (i = 0; i < wheelsRotation.Length; ++i)
        {
            if (i < PlayerCarAxles.allWheels.Length)
                wheelsRotation[i] = PlayerCarAxles.allWheels[i].transform.GetChild(0).localRotation;
        }

        return wheelsRotation;

    }
    /// <summary>
    /// Returns null when the car has no trailer Axles, which is the case for a non-truck car.
    /// </summary>
    public Quaternion[] GetTrailerWheelsRotation()
    {
        Quaternion[] trailerWheelsRotation = null;

        int i = 0;

        if (PlayerTrailerAxles)
        {
            trailerWheelsRotation = new Quaternion[this.PlayerTrailerAxles.allWheels.Length];

            for (i = 0; i < trailerWheelsRotation.Length; ++i)
            {
                trailerWheelsRotation[i] = PlayerTrailerAxles.allWheels[i].transform.GetChild(0).localRotation;
            }
        }
        return trailerWheelsRotation;
    }

    /// <summary>
    /// Kids and Baby modes use the baby prefab, and every other mode uses the normal one. A
    /// non-truck copy is spawned at the car's pose. For the truck, the prefab is a container whose
    /// Truck and Trailer children are unparented and moved to the truck and trailer poses, which
    /// needs PlayerTrailer to exist when a Trailer child is found.
    /// </summary>
    public void CreatePlayerCarMode()
    {
        if (carMode != CarMode.Truck)
        {
            if(GameConfig.GameMode == GameMode.Kids || GameConfig.GameMode == GameMode.Baby)
            {
                this.PlayerCarMode = Instantiate(this.PlayerCarBabyModePerfab, this.PlayerCar.position, this.PlayerCar.rotation) as Transform;
                this._playerCarMode = this.PlayerCarMode.GetComponent<PlayerCarMode>();
            }else{

                this.PlayerCarMode = Instantiate(this.PlayerCarModePerfab, this.PlayerCar.position, this.PlayerCar.rotation) as Transform;
                this._playerCarMode = this.PlayerCarMode.GetComponent<PlayerCarMode>();
            }
        }
        else
        {
            if(GameConfig.GameMode == GameMode.Kids || GameConfig.GameMode == GameMode.Baby)
            {
                PlayerCarModeParent = Instantiate(this.PlayerCarBabyModePerfab);
            }else{

            PlayerCarModeParent = Instantiate(this.PlayerCarModePerfab);
            }

            if (PlayerCarModeParent.FindChild("Truck"))
            {
                this.PlayerCarMode = PlayerCarModeParent.FindChild("Truck");
                this.PlayerCarMode.parent = null;
                this._playerCarMode = this.PlayerCarMode.GetComponent<PlayerCarMode>();
                this.PlayerCarMode.position = PlayerCar.position;
                this.PlayerCarMode.rotation = PlayerCar.rotation;
            }
            if (PlayerCarModeParent.FindChild("Trailer"))
            {
                this.PlayerTrailerMode = PlayerCarModeParent.FindChild("Trailer");
                this.PlayerTrailerMode.parent = null;
                this._playerTrailerMode = this.PlayerTrailerMode.GetComponent<PlayerTrailerMode>();
                this.PlayerTrailerMode.position = PlayerTrailer.position;
                this.PlayerTrailerMode.rotation = PlayerTrailer.rotation;
            }
        }
    }

    /// <summary>
    /// In truck mode both halves are separate root objects after CreatePlayerCar, so each one is
    /// destroyed on its own.
    /// </summary>
    public void DestroyPlayerCar()
    {
        if (carMode != CarMode.Truck)
        {
            Destroy(PlayerCar.gameObject);
        }
        else
        {
            Destroy(PlayerCar.gameObject);
            Destroy(PlayerTrailer.gameObject);
        }
    }

    /// <summary>
    /// Destroys the copies made by CreatePlayerCarMode; the trailer copy is reached through its
    /// component, which sits on that same object.
    /// </summary>
    public void DestroyPlayerCarMode()
    {
        if (carMode != CarMode.Truck)
        {
            Destroy(PlayerCarMode.gameObject);
        }
        else
        {
            Destroy(PlayerCarMode.gameObject);
            Destroy(_playerTrailerMode.gameObject);
        }
    }

    /// <summary>
    /// Builds the physical car at the given pose. Nothing is spawned unless PlayerCarPosition is
    /// assigned, even though the pose comes from the arguments.
    /// </summary>
    public void CreatePlayerCar(Vector3 position, Quaternion rotation)
    {
        if (carMode != CarMode.Truck)
        {
            if (this.PlayerCarPosition)
            {
                if(GameConfig.GameMode == GameMode.Baby || GameConfig.GameMode == GameMode.Kids)
                {
                    if(PlayerCarBabyPerfab)
                        this.PlayerCar = Instantiate(this.PlayerCarBabyPerfab, position, rotation) as Transform;
                }else{
                    if (this.PlayerCarPerfab)
                        this.PlayerCar = Instantiate(this.PlayerCarPerfab, position, rotation) as Transform;
                }
            }
        }
        else
        {
            if (this.PlayerCarPosition)
            {
                if(GameConfig.GameMode == GameMode.Baby || GameConfig.GameMode == GameMode.Kids)
                {
                    if(PlayerCarBabyPerfab)
                        this.PlayerCarParent = Instantiate(this.PlayerCarBabyPerfab, position, rotation) as Transform;
                }else{

                    if (this.PlayerCarPerfab)
                        this.PlayerCarParent = Instantiate(this.PlayerCarPerfab, position, rotation) as Transform;
                }

                // Truck and Trailer are unparented first, so destroying the container below does
                // not take them with it.
                if (this.PlayerCarParent.FindChild("Truck"))
                {
                    this.PlayerCar = this.PlayerCarParent.FindChild("Truck");
                    this.PlayerCar.parent = null;
                }

                if (this.PlayerCarParent.FindChild("Trailer"))
                {
                    this.PlayerTrailer = this.PlayerCarParent.FindChild("Trailer");
                    this.PlayerTrailer.parent = null;
                }

                Destroy(PlayerCarParent.gameObject);
            }
        }

        if (this.PlayerCar)
        {
            // Unity's null check treats the CarIn of a destroyed car as missing, so a rebuilt car
            // looks up its own CarIn again.
            if (!this.CarIn)
            {
                this.CarIn = this.PlayerCar.FindChild("CarIn");
            }
            // Each build adds fresh CarIn and PlayerCarCollision components to the new objects;
            // the mirror methods act on this CarIn script.
            _carIn_Script = this.CarIn.gameObject.AddComponent<CarIn>();
            this.PlayerCar.gameObject.AddComponent<PlayerCarCollision>();
            this.PlayerCarAxles = PlayerCar.GetComponent<Axles>();
        }

        if (this.PlayerTrailer)
        {
            this.PlayerTrailer.gameObject.AddComponent<PlayerCarCollision>();
            this.PlayerTrailerAxles = PlayerTrailer.GetComponent<Axles>();
        }

        // Does nothing while followCamera is null, as during Awake.
        SetPlayerCarFollowCamera();
    }

    /// <summary>
    /// Rebuilds the physical car after a replay, placing the car and, in truck mode, the trailer
    /// where the display copies stand, so play resumes from the replayed position. Unlike the
    /// overload above, the non-truck branch does not need PlayerCarPosition.
    /// </summary>
    public void CreatePlayerCar()
    {
        if (carMode != CarMode.Truck)
        {
            if (GameConfig.GameMode == GameMode.Baby || GameConfig.GameMode == GameMode.Kids)
            {
                if (PlayerCarBabyPerfab)
                    this.PlayerCar = Instantiate(this.PlayerCarBabyPerfab);
            }else{

                if (this.PlayerCarPerfab)
                    this.PlayerCar = Instantiate(this.PlayerCarPerfab);
            }
            if (this.PlayerCarMode)
            {
                this.PlayerCar.position = this.PlayerCarMode.position;
                this.PlayerCar.rotation = this.PlayerCarMode.rotation;
            }
           
        }
        else
        {
            if (this.PlayerCarPosition)
            {
                if (GameConfig.GameMode == GameMode.Baby || GameConfig.GameMode == GameMode.Kids)
                {
                    if (PlayerCarBabyPerfab)
                        this.PlayerCarParent = Instantiate(this.PlayerCarBabyPerfab);
                }else{
                    if (this.PlayerCarPerfab)
                        this.PlayerCarParent = Instantiate(this.PlayerCarPerfab);
                }

                if (this.PlayerCarParent.FindChild("Truck"))
                {
                    this.PlayerCar = this.PlayerCarParent.FindChild("Truck");
                    this.PlayerCar.parent = null;
                }

                if (this.PlayerCarParent.FindChild("Trailer"))
                {
                    this.PlayerTrailer = this.PlayerCarParent.FindChild("Trailer");
                    this.PlayerTrailer.parent = null;
                }

                Destroy(PlayerCarParent.gameObject);


                if (this.PlayerCarMode)
                {
                    this.PlayerCar.position = this.PlayerCarMode.position;
                    this.PlayerCar.rotation = this.PlayerCarMode.rotation;
                }
                if (this.PlayerTrailerMode)
                {
                    this.PlayerTrailer.position = this.PlayerTrailerMode.position;
                    this.PlayerTrailer.rotation = this.PlayerTrailerMode.rotation;
                }
            }
        }



        if (this.PlayerCar)
        {
            if (!this.CarIn)
            {
                this.CarIn = this.PlayerCar.FindChild("CarIn");
            }
            _carIn_Script = this.CarIn.gameObject.AddComponent<CarIn>();
            this.PlayerCar.gameObject.AddComponent<PlayerCarCollision>();
            this.PlayerCarAxles = PlayerCar.GetComponent<Axles>();
        }

        if (this.PlayerTrailer)
        {
            this.PlayerTrailer.gameObject.AddComponent<PlayerCarCollision>();
            this.PlayerTrailerAxles = PlayerTrailer.GetComponent<Axles>();
        }

        SetPlayerCarFollowCamera();
    }

    /// <summary>
    /// CarIn must be set, because its CarInPoint child is passed to the camera and CarIn is hidden
    /// right after.
    /// </summary>
    public void SetPlayerCarFollowCamera()
    {
        if (this.followCamera)
        {
            //设置目标变量 
            this.followCamera.SetCurrentTarget(this.PlayerCar);
            this.followCamera.SetControllers(this.PlayerController);
            this.followCamera.SetCarInPoint(this.CarIn.FindChild("CarInPoint"));
            this.followCamera.distMinLimit = cameraMinDis;
            this.followCamera.distMaxLimit = cameraMaxDis;
            //target可视设为 false
            this.CarIn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Points the camera at the display copy and forces the FREE view, which also hides CarIn, so
    /// it must run while CarIn still exists.
    /// </summary>
    public void SetPlayerCarModeFollowCamera()
    {
        followCamera.SetCurrentTarget(PlayerCarMode);
        followCamera.distMinLimit = cameraMinDis;
        followCamera.distMaxLimit = cameraMaxDis;

        ChangeView(ViewState.FREE);
    }

    /// <summary>
    /// SetReplay(true) runs first because it works on PlayerCar, which is destroyed a few steps
    /// later. The display copy then takes over and the inputs are zeroed. The frame that _replay
    /// returns from GetTheLastFrameInformation is shown, and the state becomes Replay, so
    /// FixedUpdate stops recording.
    /// </summary>
    public void LaunchReplay()
    {
        SetReplay(true);

        if (followCamera.ViewState == ViewState.CARIN)
            ChangeView(ViewState.REAR);



        CreatePlayerCarMode();

        SetPlayerCarModeFollowCamera();

        DestroyPlayerCar();


        this.proFlareBatch.ForceRefresh();

        ResetControllers();

        LoadReplayInformation(_replay.GetTheLastFrameInformation());

        GameConfig.PlayerState = PlayerState.Replay;

        controlManager.ResetControlValue();
    }

    public void ResetControllers()
    {
        PlayerControlConfig.playerInput.BrakeInput = 0f;
        PlayerControlConfig.playerInput.ThrottleInput = 0f;
    }

    /// <summary>
    /// Undoes LaunchReplay in reverse order. The physical car is rebuilt from the copy's pose
    /// before the copy is destroyed, and SetReplay(false) then acts on the new car, releasing its
    /// wheel brakes and ending the replay in _replay.
    /// </summary>
    public void EndReplay()
    {
        PlayerCarTriggers.ProgressNum = 0f;


        CreatePlayerCar();


        DestroyPlayerCarMode();


        this.proFlareBatch.ForceRefresh();

        SetPlayerCarFollowCamera();

        SetReplay(false);
        
    }

    /// <summary>
    /// Turning replay on disables every MonoBehaviour on the car and sets brake 1 on each Wheel
    /// under its Wheels child; turning it off re-enables them and sets brake 0. PlayerCar must
    /// exist and have a Wheels child.
    /// </summary>
    public void SetReplay(bool isOpen)
    {
        MonoBehaviour[] monoBehaviours = PlayerCar.GetComponents<MonoBehaviour>();

        for (int i = 0; i < monoBehaviours.Length; i++)
        {
            monoBehaviours[i].enabled = !isOpen;
        }

        if(isOpen)
        {
            Wheel[] wheels = PlayerCar.FindChild("Wheels").GetComponentsInChildren<Wheel>();
            for (int i = 0; i < wheels.Length; i++)
            {
                wheels[i].brake = 1f;
            }
            this._replay.StartReplay();
          
        }else
        {
            Wheel[] wheels = PlayerCar.FindChild("Wheels").GetComponentsInChildren<Wheel>();
            for (int i = 0; i < wheels.Length; i++)
            {
                wheels[i].brake = 0f;
            }
            this._replay.EndReplay();
        }

    }

    public void OnPlayerCarCrash()
    {
        GameUIManager.callback_Crash();
    }

    public void OnPlayerDefeat()
    {
        // Raises the camera's lower pitch limit to 20 after a defeat.
        followCamera.yMinLimit = 20f;

        
        GameUIManager.callback_Defeat();

    }

    public void OnPlayerCarCollisionExit()
    {

    }

    public void OnPlayerCarCollisionStay()
    {

    }

    /// <summary>
    /// Restores the camera preset from the inspector fields, then snaps to it through
    /// HardSetPositionRotation.
    /// </summary>
    public void LoadCameraRotation()
    {
        followCamera.rotationX = CameraX;
        followCamera.rotationY = CameraY;
        followCamera.Distance = cameraDis;
        followCamera.HardSetPositionRotation();
    }

    /// <summary>
    /// Does nothing when the requested view is already active. Only CARIN shows the CarIn object
    /// and the mirror UI and keeps the current distance; every other view resets the distance to
    /// cameraDis and hides both.
    /// </summary>
    public void ChangeView(ViewState viewState)
    {
        if (followCamera.ViewState != viewState)
        {
            followCamera.ViewState = viewState;

            switch (viewState) { 
                case ViewState.CARIN:
                    CarIn.gameObject.SetActive(true);

                    GameLayer.instance.m_GameLayerMirror.showMirrorUI();

                    break;
                case ViewState.FREE:
                     followCamera.Distance = cameraDis;
                     CarIn.gameObject.SetActive(false);
                    GameLayer.instance.m_GameLayerMirror.hideMirrorUI();

                    break;
                case ViewState.FORWARD:
                     followCamera.Distance = cameraDis;
                     CameraToForward();
                      CarIn.gameObject.SetActive(false);
                    GameLayer.instance.m_GameLayerMirror.hideMirrorUI();

                    break;
                case ViewState.LEFT:
                     followCamera.Distance = cameraDis;
                     CameraToLeft();
                     CarIn.gameObject.SetActive(false);
                    GameLayer.instance.m_GameLayerMirror.hideMirrorUI();

                    break;
                case ViewState.REAR:
                     followCamera.Distance = cameraDis;
                     CameraToBack();
                     CarIn.gameObject.SetActive(false);
                    GameLayer.instance.m_GameLayerMirror.hideMirrorUI();

                    break;
                case ViewState.RIGHT:
                     followCamera.Distance = cameraDis;
                     CameraToRight();
                      CarIn.gameObject.SetActive(false);
                    GameLayer.instance.m_GameLayerMirror.hideMirrorUI();

                    break;
                case ViewState.TOP:

                     // The top view pulls back further: with the default cameraDis of 15, the
                     // distance becomes 22.5.
                     followCamera.Distance = cameraDis * 1.5f;
                     CameraToTop();
                      CarIn.gameObject.SetActive(false);
                    GameLayer.instance.m_GameLayerMirror.hideMirrorUI();


                    break;
            }

           // Swaps the culling bits so the in-car view renders the CarIn layer and hides CarOut,
           // while every other view does the reverse.
           if(isHaveCarInMode)
            if (viewState == ViewState.CARIN)
            {
                followCamera.SubMaskLayer(1 << LayerMask.NameToLayer("CarOut"));
                followCamera.AddMaskLayer(1 << LayerMask.NameToLayer("CarIn"));
            }
            else
            {
                followCamera.AddMaskLayer(1 << LayerMask.NameToLayer("CarOut"));
                followCamera.SubMaskLayer(1 << LayerMask.NameToLayer("CarIn"));
            }
        }
    }

    /// <summary>
    /// The presets set rotationX to 90 here, -90 in CameraToRight, 180 in CameraToForward and 0 in
    /// CameraToBack, all at a pitch of 30. Each one also unparents the camera.
    /// </summary>
    private void CameraToLeft()
    {
        followCamera.rotationX = 90;
        followCamera.rotationY = 30;

        followCamera.transform.parent = null;
    }
    private void CameraToRight()
    {
        followCamera.rotationX = -90;
        followCamera.rotationY = 30;

        followCamera.transform.parent = null;
    }
    private void CameraToForward()
    {
        followCamera.rotationX = 180;
        followCamera.rotationY = 30;

        followCamera.transform.parent = null;
    }
    private void CameraToBack()
    {
        followCamera.rotationX = 0;
        followCamera.rotationY = 30;

        followCamera.transform.parent = null;
    }
    /// <summary>
    /// The pitch goes to the camera's own upper limit rather than a fixed 30.
    /// </summary>
    private void CameraToTop()
    {
        followCamera.rotationX = 0;
        followCamera.rotationY = followCamera.yMaxLimit;
        followCamera.transform.parent = null;
    }
    private void CameraToCarIn()
    {
        Debug.Log("调用车内镜头~~~~~！！！");
    }


    /// <summary>
    /// Index of the last recorded frame; with no frames recorded it is -1.
    /// </summary>
    private int getReplayMaxIndex()
    {
        return _replay.CurrentTotalFrame()-1;
    }
  

    public ReplayInformation lostFrameInfo()
    {
        return _replay.LostFrame();
    }

    public ReplayInformation nextFrameInfo()
    {
        return _replay.NextFrame();
    }

    //镜子
    public void LeftMirrorIn()
    {
        // The mirror calls do nothing until a car has been built with its CarIn script.
        if (_carIn_Script)
        {
            _carIn_Script.ChangeLeftState(CarInMirrorCameraState.In);
        }
    }

    public void LeftMirrorOut()
    {
        if (_carIn_Script)
        {
            _carIn_Script.ChangeLeftState(CarInMirrorCameraState.Out);
        }
    }

    public void RightMirrorIn()
    {
        if (_carIn_Script)
        {
            _carIn_Script.ChangeRightState(CarInMirrorCameraState.In);
        }
    }

    public void RightMirrorOut()
    {
        if (_carIn_Script)
        {
            _carIn_Script.ChangeRightState(CarInMirrorCameraState.Out);
        }
    }

    public ViewState getFollowCameraViewState()
    {
        return followCamera.ViewState;
    }

 
    private Skidmarks skidmarks;



    private Transform PlayerCamera = null;
    /// <summary>
    /// The physical, driven car; in truck mode this is the unparented Truck child.
    /// </summary>
    private Transform PlayerCar = null;
    /// <summary>
    /// The display-only copy used during a replay and after a level-up; replay frames reach it
    /// through _playerCarMode.
    /// </summary>
    private Transform PlayerCarMode = null;
  

    private PlayerCarMode _playerCarMode = null;
    private Axles PlayerCarAxles = null;

    private Transform PlayerTrailer = null;
    private Transform PlayerTrailerMode = null;
   

    private PlayerTrailerMode _playerTrailerMode = null;
    private Axles PlayerTrailerAxles = null;

    /// <summary>
    /// Spawned containers whose Truck and Trailer children are split out and which are then left
    /// behind or destroyed.
    /// </summary>
    private Transform PlayerCarParent = null;
    private Transform PlayerCarModeParent = null;
    private Transform PlayerController = null;
    private Transform PlayerSkidmarks = null;


    private FollowCamera followCamera = null;

    private TouchUIManager controlManager = null;
    private Transform CarIn = null;
    private CarIn _carIn_Script = null;
    public CarIn CarIn_Script
    {
        get { return _carIn_Script; }
    }


    private Replay _replay = null;
    public Replay Replay
    {
        get { return _replay; }
        set { _replay = value; }
    }


    private DayNightManager dayNightManager = null;

    /// <summary>
    /// Defaults to Truck, which takes the container-prefab branches throughout.
    /// </summary>
    public CarMode carMode = CarMode.Truck;
}
