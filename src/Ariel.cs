/*
 * Static audio controller. It stores a volume for each category (sound effects, background,
 * voice), a master volume and a mute flag, and broadcasts changes through static events to
 * subscriber components on playing objects. The Play methods find a named scene object, give it an
 * AudioSource and the matching subscriber, load a clip from Resources and start it. Update runs
 * fades by moving the master volume and re-sending all three category volumes every frame, so an
 * Ariel instance must be in the scene for fades and stored volumes to work.
 */
using UnityEngine;

public class Ariel : MonoBehaviour {
		public static Ariel _instance;
		/// <summary>
		/// Stored category volumes, clamped to 0..1. Each subscriber multiplies its source's
		/// starting volume by one of these and by _MasterVolume.
		/// </summary>
		private static float _SfxVolume = 1f;
		private static float _BackgroundVolume = 0.5f;
		private static float _VoiceVolume = 1f;
		public static float _MasterVolume = 1.0f;

		public static bool _mute = false;

		public enum SoundType {SFX, BACK, VOICE};

        public delegate void VolumeHandlerDelegate(float volume);
        public static event VolumeHandlerDelegate SfxVolumeHandler;
        public static event VolumeHandlerDelegate BackgorundVolumeHandler;
        public static event VolumeHandlerDelegate VoiceVolumeHandler;

		public delegate void MuteHandlerDelegate(bool mute);
        public static event MuteHandlerDelegate MuteHandler;

	/// <summary>
	/// Starts a fade to silence from full master volume. The reset to 1 means an interrupted
	/// fade-in jumps to full before it fades out.
	/// </summary>
	public static void AudioFadeOff() {
		_MasterVolume = 1.0f;
		Debug.Log("FadeOff Audio");
		fadeOut = true;
		fadeIn = false;
	}
	
	/// <summary>
	/// Sets master to 0 and re-sends all categories at once, so subscribers go silent this frame;
	/// Update then raises the master volume back to 1.
	/// </summary>
	public static void AudioFadeIn() {
		Debug.Log("FadeIn Audio");
		fadeIn = true;
		fadeOut = false;
		_MasterVolume = 0.0f;
            SetVolume(_SfxVolume, SoundType.SFX);
			SetVolume(_BackgroundVolume, SoundType.BACK);
			SetVolume(_VoiceVolume, SoundType.VOICE);
	}
	static bool fadeOut = false;
	static bool fadeIn = false;
	
	void Update() {
		if(fadeOut == true) {
				// Each frame moves the master volume by half of deltaTime, so a full fade takes
				// about two seconds: at 60 fps that is roughly 0.0083 per frame.
				_MasterVolume -= Time.deltaTime/2;
			
				if(_MasterVolume <= 0f) {
					_MasterVolume = 0f;
					fadeOut = false;
				}
				
				// Sends the stored category volumes unchanged, so subscribers recompute with the
				// new master volume.
				SetVolume(_SfxVolume, SoundType.SFX);
				SetVolume(_BackgroundVolume, SoundType.BACK);
				SetVolume(_VoiceVolume, SoundType.VOICE);
			} else if(fadeIn == true) {
				_MasterVolume += Time.deltaTime/2;
			
				if(_MasterVolume >= 1f) {
					_MasterVolume = 1f;
					fadeIn = false;
				}
				
				SetVolume(_SfxVolume, SoundType.SFX);
				SetVolume(_BackgroundVolume, SoundType.BACK);
				SetVolume(_VoiceVolume, SoundType.VOICE);
			}
	}
	
    /// <summary>
    /// SetVolume only raises events, so these handlers are what update the values GetVolume
    /// returns.
    /// </summary>
    void Awake()
    {
        SfxVolumeHandler += new VolumeHandlerDelegate(SfxVolumeChanged);
        BackgorundVolumeHandler += new VolumeHandlerDelegate(BackgroundVolumeChanged);
        VoiceVolumeHandler += new VolumeHandlerDelegate(VoiceVolumeChanged);

        _instance = this;
    }

    public static void SfxVolumeChanged(float volume)
    {
        // For example, 1.4 is stored as 1 and -0.2 as 0; the event's other handlers receive the
        // value as passed.
        volume = Mathf.Clamp(volume, 0, 1);
        _SfxVolume = volume;
    }
    public static void BackgroundVolumeChanged(float volume)
    {
        volume = Mathf.Clamp(volume, 0, 1);
        _BackgroundVolume = volume;
    }
    public static void VoiceVolumeChanged(float volume)
    {
        volume = Mathf.Clamp(volume, 0, 1);
        _VoiceVolume = volume;
    }

    /// <summary>
    /// Maps the category to its Resources subfolder, so ("door", SFX) loads "Audio/Sfx/door". It
    /// logs and returns null if nothing loads.
    /// </summary>
    public static AudioClip GetClip(string clipName, SoundType type)
    {
        string path;
        switch (type)
        {
            case SoundType.BACK:
                path = "Audio/Background/";
                break;
            case SoundType.SFX:
                path = "Audio/Sfx/";
                break;
            case SoundType.VOICE:
                path = "Audio/Voice/";
                break;
            default :
                path = string.Empty;
                break;
        }
        AudioClip clip = Resources.Load(path + clipName) as AudioClip;
        if (clip == null) Debug.Log("File audio "+clipName+" non trovato in "+path+clipName+".");
        return clip;
    }

    // Short form: a one-shot effect on "OneshotSound", as most callers pass it.
    public static void Play(string clipName)
    {
        Play(clipName, SoundType.SFX, "OneshotSound", false, true);
    }

    public static void Play(string clipName, SoundType type, string go, bool loop = false, bool oneshoot = false)
    {
        GameObject sound = GameObject.Find(go);
        if (sound == null)
        {
            Debug.Log(go + " non trovato");
            return;
        }
        if (sound.audio == null)
        {
            sound.AddComponent<AudioSource>();
        }
        sound.audio.rolloffMode = AudioRolloffMode.Linear;
        sound.audio.loop = loop;
        
        // The category subscriber is added only once. Its Awake applies the current category
        // volume and hooks the source to later volume and mute events.
        if (type == SoundType.BACK) {
            if (sound.GetComponent<AudioBackgroundSubscriber>() == null) sound.AddComponent<AudioBackgroundSubscriber>();
        } else if (type == SoundType.SFX) {
            if (sound.GetComponent<AudioSfxSubscriber>() == null) sound.AddComponent<AudioSfxSubscriber>();
        } else if (type == SoundType.VOICE) {
            if (sound.GetComponent<AudioVoiceSubscriber>() == null) sound.AddComponent<AudioVoiceSubscriber>();
        }
		
        AudioClip clip = GetClip(clipName, type);
        // PlayOneShot layers the clip over whatever is playing, leaves the assigned clip untouched
        // and ignores loop.
        if (oneshoot)
        {
            sound.audio.PlayOneShot(clip);
            return;
        }
        if (sound.audio.clip != clip)
        {
            sound.audio.clip = clip;
        }
        sound.audio.Play();
    }
	
	/// <summary>
	/// Plays a dialogue clip from the Italian voice folder when HOEngine.lang is "ITA", otherwise
	/// from the English one, on "VoiceSound". Returns its length in seconds, or 0 if it is not
	/// found.
	/// </summary>
	public static float PlayDialogue(string clipName)
    {
        GameObject sound = GameObject.Find("VoiceSound");
        if (sound.audio == null)
        {
            sound.AddComponent<AudioSource>();
        }
        sound.audio.rolloffMode = AudioRolloffMode.Linear;
        sound.audio.loop = false;
        
        if (sound.GetComponent<AudioVoiceSubscriber>() == null) sound.AddComponent<AudioVoiceSubscriber>();
        
		string path = "Audio/Voice/ENG/DL/";
		if(HOEngine.lang == "ITA"){
			path = "Audio/Voice/ITA/DL/";
		}
		
        AudioClip clip = Resources.Load(path + clipName) as AudioClip;
		
        if (clip == null) {
			Debug.Log("File audio "+clipName+" non trovato in "+path+clipName+"."); 
			return 0;
		}
		
        // If this clip is already assigned, its length is returned without calling Play, so a
        // repeated request does not restart it.
        if (sound.audio.clip != clip)
        {
            sound.audio.clip = clip;
        } else {
        	return clip.length;
		}
		
        sound.audio.Play();
		
		return clip.length;
    }
	
	/// <summary>
	/// Same setup and lookup as PlayDialogue, but it never assigns or plays the clip. Both branches
	/// return the duration in seconds.
	/// </summary>
	public static float DialogueLength(string clipName)
    {
        GameObject sound = GameObject.Find("VoiceSound");
        if (sound.audio == null)
        {
            sound.AddComponent<AudioSource>();
        }
        sound.audio.rolloffMode = AudioRolloffMode.Linear;
        sound.audio.loop = false;
        
        if (sound.GetComponent<AudioVoiceSubscriber>() == null) sound.AddComponent<AudioVoiceSubscriber>();
        
		string path = "Audio/Voice/ENG/DL/";
		if(HOEngine.lang == "ITA"){
			path = "Audio/Voice/ITA/DL/";
		}
		
        AudioClip clip = Resources.Load(path + clipName) as AudioClip;
		
        if (clip == null) {
			Debug.Log("File audio "+clipName+" non trovato in "+path+clipName+"."); 
			return 0;
		}
		
        if (sound.audio.clip != clip)
        {
            return clip.length;
		} else {
			return clip.length;
		}
    }
	
	
	/// <summary>
	/// Prefixes the clip name with the current level name: level "Kitchen" and clipName "01" give
	/// "Audio/Voice/ENG/ML/Kitchen_01". Unlike PlayDialogue, it returns nothing and always calls
	/// Play.
	/// </summary>
	public static void PlayMonologue(string clipName)
    {
        GameObject sound = GameObject.Find("VoiceSound");
        if (sound.audio == null)
        {
            sound.AddComponent<AudioSource>();
        }
        sound.audio.rolloffMode = AudioRolloffMode.Linear;
        sound.audio.loop = false;
        
        if (sound.GetComponent<AudioVoiceSubscriber>() == null) sound.AddComponent<AudioVoiceSubscriber>();
        
		string path = "Audio/Voice/ENG/ML/";
		if(HOEngine.lang == "ITA"){
			path = "Audio/Voice/ITA/ML/";
		}
		
        AudioClip clip = Resources.Load(path + Application.loadedLevelName + "_" + clipName) as AudioClip;
        if (clip == null) Debug.Log("File audio "+clipName+" non trovato in "+path+Application.loadedLevelName + "_" + clipName+".");
        
        if (sound.audio.clip != clip)
        {
            sound.audio.clip = clip;
        }
        
        sound.audio.Play();
    }

    /// <summary>
    /// Raises the category's event, which updates the stored value and every enabled subscriber. A
    /// type with no case does nothing.
    /// </summary>
    public static void SetVolume(float volume, SoundType type)
    {
        switch (type)
        {
            case SoundType.BACK:
                BackgorundVolumeHandler.Invoke(volume);
                break;
            case SoundType.SFX:
                SfxVolumeHandler.Invoke(volume);
                break;
            case SoundType.VOICE:
                VoiceVolumeHandler.Invoke(volume);
                break;
        }
    }

    public static float GetVolume(SoundType type)
    {
        switch (type)
        {
            case SoundType.BACK:
                return _BackgroundVolume;           
            case SoundType.SFX:
                return _SfxVolume;
            case SoundType.VOICE:
                return _VoiceVolume;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Stores the flag for later volume recomputes and tells current subscribers to zero or restore
    /// their sources.
    /// </summary>
    public static void SetMute(bool mute)
    {
        _mute = mute;
        if (MuteHandler != null) MuteHandler.Invoke(mute);
    }
}
