/*
 * Static helpers for changing scenes, switching UI input, setting button sprites, and turning
 * level times into stars, scores and display strings. Times are integers in the units timeToString
 * formats: 100 per seconds field and 6000 per minutes field. A level's par is its
 * GameLayerCountDown.TIMES entry scaled by 100 into those units. getStarNumber and getScoreByTime
 * share that par and the same per-mode factors (1, 1.25, 2, 3), and GameSave uses both to rebuild
 * stars and scores from stored times.
 */
using UnityEngine;

public class GameTools {


    private static UIFont uiFont_ENG;

    private static UIFont uiFont_CN = null;
    
    
	/// <summary>
	/// Always goes through the loading scene: it stores the target in LoadingScene.curScene and
	/// loads SceneName.nLoading. Music stops unless the current scene is the loading or
	/// mode-choosing scene, and the banner is hidden unless the target is the main scene. timeScale
	/// is reset to 1 so a scene left slowed or stopped starts at normal speed.
	/// </summary>
	public static void LoadLevel(string name) {

        Debug.Log("loading:"+name);
        if(Application.loadedLevel != (int)LevelNum.LoadingScene &&
            Application.loadedLevel != (int)LevelNum.ChoosingMode)
        {
            MusicControl.instance.StopMusic();
        }
       
        if (!name.Equals(SceneName.nMain))
        {
            AdsMogoBanner.instance.hideBanner();
        }
		Time.timeScale = 1;
	    LoadingScene.curScene = name;
        Application.LoadLevel(SceneName.nLoading);
	}


    //设置界面中的 scrollview 响应
    public static void setScollViewEnble(GameObject parentObj, bool enable){
        UIDragScrollView[] dragScrollViews = parentObj.GetComponentsInChildren<UIDragScrollView>();
        for(int i=0;i<dragScrollViews.Length;i++){
            Collider dragColl = dragScrollViews[i].GetComponent<Collider>();
            if(dragColl!=null)
            {
                dragColl.enabled = enable;
            }
        }
    }

    //设置界面中的 按钮 响应开关
    public static void setButtonsEnable(GameObject parentObj, bool enable, bool update=false){
        
        // Level containers are recognised by name, and for them only colliders are switched, which
        // assumes every image button, button and drag view has a Collider. Other panels set
        // isEnabled, which also changes each button's state. In both branches a texture is
        // affected only if it carries a BoxCollider.
        if(parentObj.name.Contains("3-Container - Level")){

            UIImageButton[] imageButtons = parentObj.GetComponentsInChildren<UIImageButton>();  //5-MainMenuFather/5-Container - Mu/Container - Level x
            for(int i=0;i<imageButtons.Length;i++){
                imageButtons[i].GetComponent<Collider>().enabled = enable;
            }

            UIButton[] buttons = parentObj.GetComponentsInChildren<UIButton>();  //5-MainMenuFather/5-Container - Mu/Container - Level x
            for(int i=0;i<buttons.Length;i++){
                buttons[i].GetComponent<Collider>().enabled = enable;
            }

            UIDragScrollView[] dragScrollViews = parentObj.GetComponentsInChildren<UIDragScrollView>();  //lock_anim 解锁动画
            for(int i=0;i<dragScrollViews.Length;i++){
                dragScrollViews[i].GetComponent<Collider>().enabled = enable;   
            }
            
            UITexture[] textures = parentObj.GetComponentsInChildren<UITexture>();  //lock_anim 解锁动画
            for(int i=0;i<textures.Length;i++){
                if(textures[i].GetComponent<BoxCollider>()){
                    textures[i].GetComponent<BoxCollider>().enabled = enable;
                }
            }
        }
        else{
            UIImageButton[] imageButtons = parentObj.GetComponentsInChildren<UIImageButton>();  //5-MainMenuFather/5-Container - Mu/Container - Level x
            for(int i=0;i<imageButtons.Length;i++){
                imageButtons[i].isEnabled = enable;
            }

            
            UIButton[] buttons = parentObj.GetComponentsInChildren<UIButton>();  //5-MainMenuFather/5-Container - Mu/Container - Level x
            for(int i=0;i<buttons.Length;i++){
                buttons[i].isEnabled = enable;
            }
            
            UITexture[] textures = parentObj.GetComponentsInChildren<UITexture>();  //lock_anim 解锁动画
            for(int i=0;i<textures.Length;i++){
                if(textures[i].GetComponent<BoxCollider>()){
                    textures[i].GetComponent<BoxCollider>().enabled = enable;
                }
            }
            
        }        

    }
    //设置UIImageButton按钮的状态图
    public static void setButtonImages(UIImageButton imagebutton, string normal){
        // Uses one sprite for all four states.
        setButtonImages(imagebutton, normal, normal, normal);
    }

    public static void setButtonImages(UIImageButton imagebutton, string normal, string pressed){
        // The disabled state reuses the pressed sprite.
        setButtonImages(imagebutton, normal, pressed, pressed);
    }

    public static void setButtonImages(UIImageButton imagebutton, string normal, string pressed, string disabled){
        // A null button is ignored.
        if(imagebutton == null){
            return;
        }

        
        imagebutton.normalSprite   = normal;
        imagebutton.hoverSprite    = normal;
        imagebutton.pressedSprite  = pressed;
        imagebutton.disabledSprite = disabled;

        // Shows the normal sprite immediately, whatever state the button is in.
        imagebutton.target.spriteName   = normal;
    }

    
    public static UIFont updateFont(){
        return uiFont_CN;
        
    }

    /// <summary>
    /// Loads a prefab from Resources and returns its UIFont; if nothing is at the path it logs and
    /// returns null.
    /// </summary>
    private static UIFont getFont(string path){
        UIFont font = null;
        GameObject fontObj = null;
        fontObj = Resources.Load(path)as GameObject;
        if(fontObj){
            font = fontObj.GetComponent<UIFont>();
        }else{
            Debug.Log("******************************** no fond :"+path);
        }
        return font;
    }

  
 
    public static int getStarNumber(GameMode gamemode, CarMode carmode, int level, int time)
    {
        // Par in the same units as time; for example, a TIMES entry of 30 gives 3000.
        float theTime     = GameLayerCountDown.TIMES[(int)carmode, level]*100;

        int  retStarNumber= 3;//三星

        // Each mode scales par by its factor: 3 stars within factor times par, 2 within twice
        // that, else 1. With a Normal par of 3000, times of 2800, 5000 and 7000 give 3, 2 and 1;
        // Kids allows up to 3750 for 3 stars. A mode with no case keeps the default of 3.
        switch(gamemode)
        {
            case GameMode.Normal:
                if(time <= theTime)
                {
                    retStarNumber = 3;
                }else if(time <= theTime * 2)
                {
                    retStarNumber = 2;
                }else
                {
                    retStarNumber = 1;
                }
            break;
            case GameMode.Kids:
                if(time <= theTime*1.25f)
                {
                    retStarNumber = 3;
                }else if(time <= theTime * 2.5f)
                {
                    retStarNumber = 2;
                }else
                {
                    retStarNumber = 1;
                }
            break;
        case GameMode.Fun:
                if(time <= theTime * 2f)
                {
                    retStarNumber = 3;
                }else if(time <= theTime * 4f)
                {
                    retStarNumber = 2;
                }else
                {
                    retStarNumber = 1;
                }
            break;
            case GameMode.Baby:
                if(time <= theTime * 3f)
                {
                    retStarNumber = 3;
                }else if(time <= theTime * 6f)
                {
                    retStarNumber = 2;
                }else
                {
                    retStarNumber = 1;
                }
            break;
        }

        return retStarNumber;
    }

    public static string timeToString(int time)
    {
        // For example, 12345 becomes "02:03:45": 12345/6000 = 2, 12345%6000 = 345 and 345/100 = 3,
        // 12345%100 = 45.
        return (time/6000).ToString("d2")+":"+(time%6000/100).ToString("d2")+":"+(time%100).ToString("d2");
    }

    public static int getScoreByTime(GameMode gamemode, CarMode carmode, int level, int time)
    {
        float theTime     = GameLayerCountDown.TIMES[(int)carmode, level]*100;
        float basicScore  = theTime;

        // Uses the same mode factors as getStarNumber; a mode with no case uses the par unscaled.
        switch(gamemode)
        {
            case GameMode.Normal:
            basicScore = 1f*theTime;
            break;
            case GameMode.Kids:
            basicScore  = 1.25f * theTime;
            break;
        case GameMode.Fun:
            basicScore  = 2f * theTime;
            break;
            case GameMode.Baby:
            basicScore  = 3f * theTime;
            break;

        }
        
        // The score is 1000 at exactly the scaled par and rises as the time shrinks. For example,
        // a Normal par of 3000 with time 2500 gives 3000/2500*1000 = 1200. The int cast truncates
        // the fraction.
        return (int)(basicScore/time*1000.0f);
    }

    public static string scoreToString(int score){

        string ret = string.Empty;


        // Inserts one thousands separator, so 12345 gives "12,345" and d3 padding makes 1005 give
        // "1,005". No second separator is added, so 1234567 gives "1234,567".
        if(score >= 1000){
            ret = (score/1000)+","+(score%1000).ToString("d3");
        }else{
            ret = score+string.Empty;
        }

        return ret;
    }
}
