/*
 * Keeps one lazily created copy of the game's settings and level progress in memory and mirrors it
 * to storage. Plain settings (sound, control direction and mode, quality) go to PlayerPrefs. Mode
 * unlocks, level states and times, and the rewind and remove-ads flags go to ObscuredPrefs, locked
 * to the device. The constructor allocates the arrays, configures ObscuredPrefs and then loads
 * everything. Each setter updates memory, then writes and saves at once. Stars and scores are
 * never stored; they are rebuilt from the best time through GameTools. setLevelPass also opens the
 * next level and reports leaderboard totals through GameCenter.
 */
using UnityEngine;


//数据存储类,只能存储基础类型
//存储：bool,fload,string,int,number
public class GameSave {
    /// <summary>
    /// Storage key names. Level keys get a suffix from levelString, and mode-unlock keys get the
    /// mode index appended, e.g. "OOModeUnLock" + 2.
    /// </summary>
    public struct GameDataKey{
        public const string nKeySound 	           = "sound";
        public const string nKeyControlDirection   = "controlDirection";
        public const string nKeyControlMode 	   = "controlMode";
        public const string nKeyQuality 	   	   = "Quality";

        public const string nOOModeUnLock        = "OOModeUnLock";
        public const string nOOKeyLevelState     = "OOLevelState";
        public const string nOOKeyLevelTime      = "OOLevelTime";

        public const string nOOKeyRewindTime     = "OOKeyRewindTime";
        public const string nOOKeyRemoveAds      = "OOKeyRemoveAds";
    }

    //关卡是否解锁
    public enum LevelState{
        /// <summary>
        /// Lock is value 0, so a level with no stored state loads as Lock, and a default LevelData
        /// reads as locked.
        /// </summary>
        Lock,                           //关卡关闭
        UnLock,	                        //没算过
        Pass,                           //已经过关
    }

    
    public enum Quality{
        High,
        Low,
    }

    //关卡数据
    public struct LevelData
    {
        public LevelState nLevelState;                         //关卡状态
        /// <summary>
        /// Best time, in the integer units that GameTools.timeToString formats. setLevelPass treats
        /// a value below 400 as no record.
        /// </summary>
        public int        nUsedTime;                           //记录所用时间
        /// <summary>
        /// Stars and score are not persisted; loadGameData and setLevelPass recompute them from
        /// nUsedTime.
        /// </summary>
        public int        nStar;                               //星数
        public int        nScore;                              //分数
    }

    //游戏数据存储类
    public struct GameData
    {
        public bool nSound;                                                     //默认
        public PlayerControlDirection nControlDirection;                       // 默认0,左右型。1上下操作
        public PlayerControlMode      nControlMode;                             // 默认0,激活。 1 蓄力击打

        public Quality                nQuality;                                 //画面分辨率 High Low  低画面

        /// <summary>
        /// Indexed by GameMode; entry 0 is forced to true on load.
        /// </summary>
        public bool[]                 nUnLockMode;                              //是否已经解锁游戏模式
        /// <summary>
        /// Indexed as [game mode, car mode, level], with 10 levels (0-9) per mode pair.
        /// </summary>
        public LevelData[,,]          nLevelDatas;                              //关卡数据
        public bool                   nRewindTime;                              //快退
        public bool                   nRemoveAds;
    }

    /// <summary>
    /// The single in-memory copy: getters read it, and setters change it before persisting.
    /// </summary>
    private GameData      mGameData;

    private static GameSave  _instance = null;
    public static GameSave   instance{
        get{
            
            // Created on first access; because the constructor also loads from storage, that first
            // access pays for the full load.
            if(_instance == null){
                _instance = new GameSave();
            }
            return _instance;
        }
    }


    private GameSave()
    {
        mGameData = new GameData();

        // Both arrays exist before the ObscuredPrefs setup, because the foreign-save handler
        // registered below and loadGameData both index into them.
        mGameData.nLevelDatas         = new LevelData[(int)GameMode.ModeNUM, (int)CarMode.ModeNUM,10];
        mGameData.nUnLockMode         = new bool[(int)GameMode.ModeNUM];

        
        // Device locking is configured and the handler is registered before ForceLockToDeviceInit
        // and before any read, so progress is always read under these settings.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.lockToDevice = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeviceLockLevel.Strict;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.onPossibleForeignSavesDetected = callBack_PossibleForeignSavesDetected;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.ForceLockToDeviceInit();
        
        
        loadGameData();
    }

    /// <summary>
    /// Wipes stored progress: every mode lock, every level's state and time, and the rewind and
    /// remove-ads flags. It then reopens Normal mode. Stars and scores are zeroed only in memory
    /// because they are not stored, and the PlayerPrefs settings are left untouched.
    /// </summary>
    private void callBack_PossibleForeignSavesDetected(){
        //初始化关卡星星记录、通关记录、游戏模式解锁记录、
        for(int i=0;i<mGameData.nUnLockMode.Length;i++){
            mGameData.nUnLockMode[i] = false;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(GameDataKey.nOOModeUnLock+i, mGameData.nUnLockMode[i]);
        }

        // Every level of every mode and car mode becomes Lock with time 0 and is written, so the
        // next load reads a fresh game.
        for(int a=0;a<(int)GameMode.ModeNUM;a++){
            for(int b=0;b<(int)CarMode.ModeNUM;b++){
                for(int c=0;c<10;c++){
                    mGameData.nLevelDatas[a,b,c].nLevelState = LevelState.Lock;
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState+levelString(a,b,c), (int)mGameData.nLevelDatas[a,b,c].nLevelState);
                    
                    mGameData.nLevelDatas[a,b,c].nUsedTime= 0;
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelTime+levelString(a,b,c), mGameData.nLevelDatas[a,b,c].nUsedTime);

                    mGameData.nLevelDatas[a,b,c].nStar          = 0;
                    mGameData.nLevelDatas[a,b,c].nScore         = 0;
                }
            }
        }

        // Reopens the first level of Normal mode for every car mode, so play can start again after
        // the wipe.
        unLockGameMode(GameMode.Normal);

        //快退,去广告关卡
        mGameData.nRewindTime = false;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(GameDataKey.nOOKeyRewindTime, mGameData.nRewindTime);
        mGameData.nRemoveAds = false;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(GameDataKey.nOOKeyRemoveAds, mGameData.nRemoveAds);
        
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }    

    /// <summary>
    /// Sets level 0 of each car mode in the given mode to UnLock and writes it. This overwrites any
    /// existing state, Pass included, before saving.
    /// </summary>
    private void unLockGameMode(GameMode gamemode){
        int gamemodeInt = (int)gamemode;
        mGameData.nUnLockMode[0] = true;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(GameDataKey.nOOModeUnLock+gamemodeInt, mGameData.nUnLockMode[gamemodeInt]);

        for(int i=0;i<(int)CarMode.ModeNUM;i++){
            mGameData.nLevelDatas[gamemodeInt, i, 0].nLevelState = LevelState.UnLock;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState+levelString(gamemodeInt,i,0), (int)mGameData.nLevelDatas[gamemodeInt, i, 0].nLevelState);
        }

        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    /// <summary>
    /// Builds the per-level key suffix with the level zero-padded to two digits. For example, (1,
    /// 2, 3) gives "_1_2_03", so the state key becomes "OOLevelState_1_2_03".
    /// </summary>
    private string levelString(int gamemode,int carmode, int level){
        return "_"+gamemode+"_"+carmode+"_"+level.ToString("d2");
    }

    private string levelString(GameMode gamemode, CarMode carmode, int level){
        return levelString((int)gamemode,(int)carmode,level);
    }

    private void loadGameData(){
        // Sound is stored as 1 or 0 and defaults to on; the enum settings default to their first
        // value.
        mGameData.nSound   		   = (PlayerPrefs.GetInt (GameDataKey.nKeySound, 1) == 1 ? true : false);
        mGameData.nControlDirection= (PlayerControlDirection)PlayerPrefs.GetInt(GameDataKey.nKeyControlDirection, 0);
        mGameData.nControlMode 	   = (PlayerControlMode)PlayerPrefs.GetInt(GameDataKey.nKeyControlMode, 0);
        mGameData.nQuality         = (Quality)PlayerPrefs.GetInt(GameDataKey.nKeyQuality, 0);

        // Pushed into the live config classes directly, so loaded settings take effect without
        // going through the property setters.
        PlayerControlConfig.playerControlDirection = mGameData.nControlDirection;
        PlayerControlConfig.playerControlMode      = mGameData.nControlMode;
        GameConfig.GameSoundOpen                   = mGameData.nSound;
        
        //读取游戏模式解锁情况
        for(int i=0;i<mGameData.nUnLockMode.Length;i++){
            mGameData.nUnLockMode[i] = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(GameDataKey.nOOModeUnLock+i, false);
        }
        // Mode 0 is always treated as unlocked, whatever was stored, but that is not written back
        // here.
        mGameData.nUnLockMode[0] = true;

        //读取关卡数据
        for(int a=0;a<(int)GameMode.ModeNUM;a++){
            for(int b=0;b<(int)CarMode.ModeNUM;b++){
                for(int c=0;c<10;c++){
                    mGameData.nLevelDatas[a,b,c].nLevelState = (LevelState)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(GameDataKey.nOOKeyLevelState+levelString(a,b,c),0);
                    mGameData.nLevelDatas[a,b,c].nUsedTime   = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(GameDataKey.nOOKeyLevelTime+levelString(a,b,c),0);

                    // Derived from the loaded time rather than read from storage.
                    mGameData.nLevelDatas[a,b,c].nScore      = GameTools.getScoreByTime((GameMode)a, (CarMode)b, c, mGameData.nLevelDatas[a,b,c].nUsedTime);
                    mGameData.nLevelDatas[a,b,c].nStar       = GameTools.getStarNumber((GameMode)a,(CarMode)b, c, mGameData.nLevelDatas[a,b,c].nUsedTime);
                }
            }
        }
        
        //如果gameMode 已经解锁，则解锁下列内容
        for(int a=0;a<mGameData.nUnLockMode.Length;a++){
            // Every unlocked mode must have level 0 open for each car mode; setLevelUnLock writes
            // and saves each entry it repairs.
            if(mGameData.nUnLockMode[a]){
                for(int b=0;b<(int)CarMode.ModeNUM;b++){
                    if(mGameData.nLevelDatas[a,b,0].nLevelState == LevelState.Lock){
                        setLevelUnLock((GameMode)a,(CarMode)b,0);
                    }
                }
            }
        }

        //快退内容         

        mGameData.nRewindTime= CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(GameDataKey.nOOKeyRewindTime, false);
        mGameData.nRemoveAds = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(GameDataKey.nOOKeyRemoveAds, false); 
    }

    //画面分辨率
    public Quality quality{
        get{
            return mGameData.nQuality;
        }

        set{
            mGameData.nQuality = value;
            // Stores 1 for Low and 0 otherwise, matching the enum values that loadGameData casts
            // back.
            PlayerPrefs.SetInt(GameDataKey.nKeyQuality, (mGameData.nQuality == Quality.Low)?1:0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Each settings setter updates memory, copies the value into the live config class where there
    /// is one, then writes and saves PlayerPrefs immediately.
    /// </summary>
    public bool sound{
        get{
            return mGameData.nSound;
        }

        set{
            mGameData.nSound = value;
            GameConfig.GameSoundOpen = mGameData.nSound;
            PlayerPrefs.SetInt(GameDataKey.nKeySound, mGameData.nSound?1:0);
            PlayerPrefs.Save();
        }
    }

    public PlayerControlDirection controlDirection{
        get{
            return mGameData.nControlDirection;
        }

        set{
            mGameData.nControlDirection = value;
            PlayerControlConfig.playerControlDirection = mGameData.nControlDirection;
            PlayerPrefs.SetInt(GameDataKey.nKeyControlDirection, (int)mGameData.nControlDirection);
            PlayerPrefs.Save();
        }
    }

    public PlayerControlMode controlMode{
        get{
            return mGameData.nControlMode;
        }

        set{
            mGameData.nControlMode = value;
            PlayerControlConfig.playerControlMode = mGameData.nControlMode;
            PlayerPrefs.SetInt(GameDataKey.nKeyControlMode, (int)mGameData.nControlMode);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// These two flags live in ObscuredPrefs next to progress, not in PlayerPrefs, so the
    /// foreign-save handler resets them too.
    /// </summary>
    public bool removeAds{
        get{
            return mGameData.nRemoveAds;
        }

        set{
            mGameData.nRemoveAds = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(GameDataKey.nOOKeyRemoveAds, mGameData.nRemoveAds);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public bool rewindTime{
        get{
            return mGameData.nRewindTime;
        }

        set{
            mGameData.nRewindTime = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(GameDataKey.nOOKeyRewindTime, mGameData.nRewindTime);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    //设置关卡的锁定状态
    public void setLevelUnLock(GameMode gamemode, CarMode carmode, int level){
        // Only Lock moves to UnLock, and a Pass level keeps Pass. The state is written and saved
        // in either case. The level is not range-checked, so callers must pass 0-9.
        if(mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nLevelState == LevelState.Lock)
        {        
            mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nLevelState = LevelState.UnLock;
        }
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState+levelString(gamemode,carmode,level), (int)mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nLevelState);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    //设置关卡通关完成
    public void setLevelPass(GameMode gamemode, CarMode carmode, int level, int usedtime){

        // A time of 400 or less is ignored entirely: nothing is recorded, unlocked or reported.
        if (usedtime <= 400.0f) {
            return;
        }

        mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nLevelState = LevelState.Pass;

        // A stored time under 400, such as the 0 of a never-passed level, counts as no record and
        // is replaced; otherwise the smaller time is kept. For example, stored 0 and new 5230
        // gives 5230, and a later 6000 leaves 5230.
        if(mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nUsedTime < 400) {
            mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nUsedTime = usedtime;
        }
        else {
            mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nUsedTime = mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nUsedTime > usedtime?usedtime:mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nUsedTime;
        }
        // Stars and score follow the best time, not this run's time.
        mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nStar      = GameTools.getStarNumber(gamemode, carmode, level, mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nUsedTime);
        mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nScore     = GameTools.getScoreByTime(gamemode, carmode, level, mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nUsedTime);

        // Passing level 9 opens nothing further, and a next level that is already UnLock or Pass
        // is left as it is.
        if(level < 9 && mGameData.nLevelDatas[(int)gamemode, (int)carmode, level+1].nLevelState == LevelState.Lock){
            mGameData.nLevelDatas[(int)gamemode, (int)carmode, level+1].nLevelState = LevelState.UnLock;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState+levelString(gamemode,carmode,level+1), (int)mGameData.nLevelDatas[(int)gamemode, (int)carmode, level+1].nLevelState);
        }

        // These writes and the next-level write above are all flushed by this single Save.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState+levelString(gamemode,carmode,level), (int)mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nLevelState);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelTime+levelString(gamemode,carmode,level),  mGameData.nLevelDatas[(int)gamemode, (int)carmode, level].nUsedTime);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();

        //统计分数上传排行榜
        
        int totalScore = 0;
        int totalStar  = 0;
        for(int i=0;i<(int)GameMode.ModeNUM;i++){
            if(!mGameData.nUnLockMode[i]){
                continue;
            }
            int gameModeScore = 0;
            int gameModeStar  = 0;
            for(int j=0;j<(int)CarMode.ModeNUM;j++)
                for(int k=0;k<10;k++){
                    if(mGameData.nLevelDatas[i,j,k].nLevelState == LevelState.Pass){
                        gameModeScore   += mGameData.nLevelDatas[i,j,k].nScore;
                        gameModeStar    += mGameData.nLevelDatas[i,j,k].nStar;
                    }
                }
            //按模式上传
            GameCenter.instance.reportScore(gameModeScore,GameCenterScore.Score,(GameMode)i);
            GameCenter.instance.reportScore(gameModeStar, GameCenterScore.Stars,(GameMode)i);
            totalScore += gameModeScore;
            totalStar  += gameModeStar;
        }

        //游戏总记录上传
        GameCenter.instance.reportScore(totalScore,GameCenterScore.Score,GameMode.ModeNUM);
        GameCenter.instance.reportScore(totalStar, GameCenterScore.Stars,GameMode.ModeNUM);
    }

    /// <summary>
    /// An out-of-range level returns a default LevelData, which reads as Lock with zero time, stars
    /// and score. Game mode and car mode are not checked.
    /// </summary>
    public LevelData getLevelData(GameMode gamemode, CarMode carmode, int level){
        if(level > 9 || level < 0){
            return new LevelData();
        }
        return mGameData.nLevelDatas[(int)gamemode, (int)carmode, level];
    }

    /// <summary>
    /// Unlocks the mode and opens level 0 of each car mode that is still Lock. Unlike
    /// unLockGameMode, it leaves levels that are already UnLock or Pass untouched.
    /// </summary>
    public void setUnLockMode(GameMode gamemode){
        mGameData.nUnLockMode[(int)gamemode] = true;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(GameDataKey.nOOModeUnLock+(int)gamemode, mGameData.nUnLockMode[(int)gamemode]);
        for(int i=0;i<(int)CarMode.ModeNUM;i++){
            if(mGameData.nLevelDatas[(int)gamemode, i, 0].nLevelState == LevelState.Lock){
                setLevelUnLock(gamemode, (CarMode)i, 0);
            }
        }
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    public bool isUnLockMode(GameMode gamemode){
        return mGameData.nUnLockMode[(int)gamemode];
    }

    /// <summary>
    /// Opens every Lock level in every mode, including locked modes, without changing the mode
    /// unlock flags; only the entries it changes are written.
    /// </summary>
    public void setUnLockAllLevels(){
        for(int i=0;i<mGameData.nUnLockMode.Length;i++){
            for(int j=0;j<(int)CarMode.ModeNUM;j++){
                for(int k=0;k<10;k++){
                    if(mGameData.nLevelDatas[i,j,k].nLevelState == LevelState.Lock){
                        mGameData.nLevelDatas[i,j,k].nLevelState = LevelState.UnLock;
                        
                        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState+levelString(i,j,k), (int)mGameData.nLevelDatas[i,j,k].nLevelState);
                    }
                }
            }
        }

        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    /// <summary>
    /// The removeAds and rewindTime setters each save on their own, and the final Save covers the
    /// mode flags.
    /// </summary>
    public void setUnLockAll(){
        setUnLockAllLevels();
        //快退,去广告关卡
        removeAds  = true;
        rewindTime = true;

        for(int i=0;i<mGameData.nUnLockMode.Length;i++){
            mGameData.nUnLockMode[i] = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool(GameDataKey.nOOModeUnLock+i, mGameData.nUnLockMode[i]);
        }
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    /// <summary>
    /// True only when every mode is unlocked, both flags are set and no level anywhere is still
    /// Lock, which is exactly the state setUnLockAll produces.
    /// </summary>
    public bool isUnLockAll(){
        //判断是否已全部解锁
        
        for(int i=0;i<mGameData.nUnLockMode.Length;i++){
            if(!mGameData.nUnLockMode[i]){
                return false;
            }
        }
        if(!mGameData.nRemoveAds){
            return false;
        }
        if(!mGameData.nRewindTime){
            return false;
        }

        for(int i=0;i<mGameData.nUnLockMode.Length;i++){
            for(int j=0;j<(int)CarMode.ModeNUM;j++){
                for(int k=0;k<10;k++){
                    if(mGameData.nLevelDatas[i,j,k].nLevelState == LevelState.Lock){
                        return false;
                    }
                }
            }
        }
    
        return true;            
    }
}
