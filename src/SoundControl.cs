/*
 * Plays short game and UI sounds through NGUITools. Each clip is loaded from Resources on first
 * use and cached in a static array indexed by SoundEnum. PlaySound first checks the saved sound
 * setting. UpdateAudioClip then returns the cached clip or loads it from the path chosen for that
 * enum value. A missing clip is logged as an error and not played.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{
    private static SoundControl _instance;
    public static SoundControl instance
    {
        get
        {
            if(_instance==null)
            {
                _instance = new GameObject("SoundControl").AddComponent<SoundControl>();
            }
            return _instance;
        }
    }


    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }


    /// <summary>
    /// One slot per SoundEnum value; SoundEnum.Length is the count, not a sound. Being static, the
    /// cache is shared by every instance and kept across scenes.
    /// </summary>
    private static AudioClip[] _AudioClips=new AudioClip[(int)SoundEnum.Length];

    public void PlaySound(SoundEnum _audio)
    {
        Debug.Log("Sound");
        // When GameSave.instance.sound is false, nothing is loaded or played.
        if (!GameSave.instance.sound)
            return;
        Debug.Log("PlayerSound:"+_audio);
        AudioClip clip = UpdateAudioClip(_audio);
        // Unity's bool test on an Object treats a destroyed clip as missing, not only a null one.
        if (clip)
            NGUITools.PlaySound(clip,1);
        else
        {
            Debug.LogError("audio = null" + _audio);
        }


    }
    private AudioClip UpdateAudioClip(SoundEnum _audio)
    {

        // Length equals the array size, so indexing with it would throw. It returns null instead,
        // and PlaySound logs an error.
        if (_audio == SoundEnum.Length)
        {
            return null;
        }
        // A failed load stores null, so the slot stays empty and Resources.Load runs again on the
        // next play of that sound.
        if (_AudioClips[(int)_audio] == null)
        {
            AudioClip _tempclip = null;
            switch(_audio)
            {
                case SoundEnum.Gears:
                    _tempclip = getAudioClip("Audio/Sound/Gears");
                    break;
                case SoundEnum.CarHorns:
                    _tempclip = getAudioClip("Audio/Sound/CarHorns");
                    break;
                case SoundEnum.LevelUp:
                    _tempclip = getAudioClip("Audio/Sound/LevelUp");
                    break;
                case SoundEnum.GameOver:
                    _tempclip = getAudioClip("Audio/Sound/GameOver");
                    break;
                case SoundEnum.TeachIn:
                    _tempclip = getAudioClip("Audio/Sound/TeachIn");
                    break;
                case SoundEnum.TeachOut:
                    _tempclip = getAudioClip("Audio/Sound/TeachOut");
                    break;
                case SoundEnum.Engine:
                    _tempclip = getAudioClip("Audio/Sound/Engine");
                    break;
                case SoundEnum.Crash:
                    _tempclip = getAudioClip("Audio/Sound/Crash");
                    break;
                case SoundEnum.ScoreCur:
                    _tempclip = getAudioClip("Audio/Sound/ScoreCur");
                    break;
                case SoundEnum.ScoreBest:
                    // ScoreBest loads the asset named HighScore.
                    _tempclip = getAudioClip("Audio/Sound/HighScore");
                    break;
                case SoundEnum.ReLive:
                    _tempclip = getAudioClip("Audio/Sound/ReLive");
                    break;
                case SoundEnum.Button:
                    _tempclip = getAudioClip("Audio/Sound/Button");
                    break;
                case SoundEnum.Star:
                    _tempclip = getAudioClip("Audio/Sound/Star");
                    break;
                case SoundEnum.Score:
                    _tempclip = getAudioClip("Audio/Sound/Score");
                    break;
                // A SoundEnum value with no case leaves the slot null and only logs.
                default:
                    Debug.Log("！！！！！！！！！！！！！！没有枚举" + _audio + "的音效");
                    break;
            }
            _AudioClips[(int)_audio] = _tempclip;
        }
		return _AudioClips [(int)_audio];
    }


    private AudioClip getAudioClip(string path) {
        AudioClip clip = null;
        // The path is relative to a Resources folder and has no file extension. A missing or
        // non-audio asset gives null.
        clip = Resources.Load(path) as AudioClip;
        if (clip == null)
        {
            Debug.LogError("！！！！！！！！！！！！！！音效位置：" + path + "错误");
        }
        return clip;
    }

}
