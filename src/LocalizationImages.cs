/*
 * On Start, switches this object's sprite names to their "_CN" variants, acting on the first of
 * UISprite, UIImageButton or UIButton it finds. adjustName removes a trailing "_CN" or "_EN" in
 * any of the listed letter cases, and getFullName appends "_CN". For example, "btn_play_EN"
 * becomes "btn_play_CN".
 */
using UnityEngine;

public class LocalizationImages : MonoBehaviour {

    public bool _updateSize = true;

    /// <summary>
    /// Checks in this order and stops at the first match, so only one component per object is
    /// rewritten.
    /// </summary>
    void Start () {
        UISprite sprite = this.gameObject.GetComponent<UISprite>();
        if(sprite){
            updateSprite(sprite, _updateSize);
            return;
        }

        UIImageButton imageButton = this.gameObject.GetComponent<UIImageButton>();
        if(imageButton){
            updateImageButton(imageButton);
            return;
        }

        UIButton button = this.gameObject.GetComponent<UIButton>();
        if(button){
            updateButton(button);
            return;
        }
    }

    /// <summary>
    /// Start passes _updateSize here; callers using the default get no resize.
    /// </summary>
    public void updateSprite(UISprite sprite, bool updateSize = false){
        if(!sprite){
            return;
        }
        
        string spriteName = sprite.spriteName;
        
        string newName    = adjustName(spriteName);
        
        spriteName = getFullName(newName);
        
        sprite.spriteName = spriteName;

        // localScale is saved before and reassigned after MakePixelPerfect, so the transform scale
        // stays as it was.
        Vector3 localScale = sprite.transform.localScale;
        if(updateSize)
        {
            sprite.MakePixelPerfect();
        }
        sprite.transform.localScale = localScale;

        
    }

        

    private void updateImageButton(UIImageButton imagebutton){
        if(!imagebutton){
            return;
        }

        string nomalSprite   = imagebutton.normalSprite;
        string hoverSprite   = imagebutton.hoverSprite;
        string pressedSprite = imagebutton.pressedSprite;
        string disabledSprite= imagebutton.disabledSprite;
        
        string newNormal = adjustName(nomalSprite);
        string newHover  = adjustName(hoverSprite);
        string newPressed= adjustName(pressedSprite);
        string newDisable= adjustName(disabledSprite);
        
        nomalSprite    = getFullName(newNormal);
        hoverSprite    = getFullName(newHover);
        pressedSprite  = getFullName(newPressed);
        disabledSprite = getFullName(newDisable);
        
        imagebutton.normalSprite   = nomalSprite;
        imagebutton.hoverSprite    = hoverSprite;
        imagebutton.pressedSprite  = pressedSprite;
        imagebutton.disabledSprite = disabledSprite;

        // The shown sprite is set at once to whichever state matches isEnabled.
        if(imagebutton.isEnabled)
        {
            imagebutton.target.spriteName   = imagebutton.normalSprite;
        }
        else
        {
            imagebutton.target.spriteName   = imagebutton.disabledSprite;
        }

    }

    /// <summary>
    /// Only the normal sprite of a UIButton is renamed.
    /// </summary>
    private void updateButton(UIButton button){
        if(!button){
            return;
        }
        
        string nomalSprite   = button.normalSprite;
        
        string newNormal = adjustName(nomalSprite);
        
        nomalSprite    = getFullName(newNormal);
        
        button.normalSprite   = nomalSprite;
        
    }
    
    private string adjustName(string fullname){
        string ret = string.Empty;

        // Any listed suffix removes the last three characters. A name with none of them yields an
        // empty string, which getFullName turns into just "_CN".
        if(fullname.EndsWith("_CN") || fullname.EndsWith("_cn") || fullname.EndsWith("_Cn")){
            ret = fullname.Substring(0,fullname.Length-3);
        }else if(fullname.EndsWith("_EN") || fullname.EndsWith("_En") || fullname.EndsWith("_en")){
            ret = fullname.Substring(0,fullname.Length-3);
        }

        return ret;
    }

    /// <summary>
    /// Always appends "_CN", whichever suffix was removed.
    /// </summary>
    private string getFullName(string name){
        name = name + "_CN";
        return name;
    }
}
