/*
 * Plays looping background music on one AudioSource and follows the saved sound setting.
 * _AudioEnum holds the current track, with MusicEnum.Length meaning none. PlayMusic skips a track
 * that is already current, and ResumeMusic replays the stored track. Awake loads only the Menu
 * clip.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour {

	private static MusicControl _instance;
	public static MusicControl instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("MusicControl").AddComponent<MusicControl>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(this.gameObject);

		if(_MusicSource == null)
		{
			_MusicSource = this.gameObject.AddComponent<AudioSource>();	
		}
		_MusicSource.playOnAwake = false;
		_MusicSource.loop = true;

		_AudioClip[(int)MusicEnum.Menu] = getAudioClip("Audio/Music/Menu");
	}

	/// <summary>
	/// Field initializers run before Awake, so this array exists when Awake fills the Menu slot.
	/// The other slots start null.
	/// </summary>
	private AudioClip[] _AudioClip = new AudioClip[(int)MusicEnum.Length];

	private AudioSource _MusicSource;
	private MusicEnum _AudioEnum = MusicEnum.Length;

	public void updateMusic(MusicEnum audioEnum)
	{
		if(GameSave.instance.sound)
			PlayMusic(audioEnum);
		else
			StopMusic();
	}
	
	public void PlayMusic(MusicEnum audioenum)
	{
		if(GameSave.instance.sound == false)
		{
			_AudioEnum = MusicEnum.Length;
			return;
		}

		// Asking for the current track again returns here, so repeated calls don't restart it.
		if(audioenum == _AudioEnum)
			return;
		if(audioenum == MusicEnum.Length)
			return;
		// Only the Menu slot is filled in Awake; other values index empty slots.
		_AudioEnum = audioenum;
		_MusicSource.Stop();
		_MusicSource.clip = _AudioClip[((int)audioenum)];
		_MusicSource.volume =0.5f;
		_MusicSource.Play();
	}

	public void PauseMusic()
	{
		if(_MusicSource.isPlaying)
		{
			_MusicSource.Pause();
		}
	}

	public void ResumeMusic()
	{
		// With sound off, or nothing remembered, the state is reset and nothing plays.
		if(GameSave.instance.sound == false || _AudioEnum == MusicEnum.Length)
		{
			_AudioEnum = MusicEnum.Length;
			return;
		}
		
		_MusicSource.clip = _AudioClip[((int)_AudioEnum)];
		_MusicSource.volume =0.5f;
		_MusicSource.Play();
	}
	
	public void StopMusic()
	{
		if(_MusicSource.isPlaying)
		{
			_MusicSource.Stop();
		}
		// Clearing the track lets a later PlayMusic of the same track start instead of being
		// skipped.
		_AudioEnum = MusicEnum.Length;
	}

	private AudioClip getAudioClip(string path)
	{
		AudioClip tempACs = null;
		tempACs = Resources.Load(path) as AudioClip;
		// A missing asset is logged and null is returned.
		if(tempACs == null)
		{
			Debug.LogError("麦钾咯刊江吮穴仄中座仄卅及白日天毛骚醒方法：" + path + "。谊");
		}
		return tempACs;
	}
}
