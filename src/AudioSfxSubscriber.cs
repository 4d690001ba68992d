/*
 * Sound-effect version of the background subscriber. It keeps its AudioSource at starting volume ×
 * effects volume × master volume, zeroed while Ariel reports mute, and follows the effects and
 * mute events while enabled.
 */
using UnityEngine;

public class AudioSfxSubscriber : MonoBehaviour {
    private float _startingVolume;
    private float _currentVolume; 
    private AudioSource _source;

    void Awake()
    {
        _source = gameObject.audio;
        if (_source == null)
        {
            _source = gameObject.AddComponent<AudioSource>();
        }
        _startingVolume = _source.volume;
        _currentVolume = _startingVolume;
        // Awake runs before OnEnable, so the current level comes straight from GetVolume rather
        // than from an event.
        CambiaVolume(Ariel.GetVolume(Ariel.SoundType.SFX));
    }
	void Start () {

	}
	void OnEnable()
	{
        Ariel.SfxVolumeHandler += new Ariel.VolumeHandlerDelegate(CambiaVolume);
        Ariel.MuteHandler += new Ariel.MuteHandlerDelegate(SetMute);
	}

	void OnDisable() {
        Ariel.SfxVolumeHandler -= new Ariel.VolumeHandlerDelegate(CambiaVolume);
        Ariel.MuteHandler -= new Ariel.MuteHandlerDelegate(SetMute);
	}

    /// <summary>
    /// In C#, removing handlers that OnDisable already removed leaves the events unchanged, so
    /// after a normal disable this second removal has no effect.
    /// </summary>
    void OnDestroy()
    {
        Ariel.SfxVolumeHandler -= new Ariel.VolumeHandlerDelegate(CambiaVolume);
        Ariel.MuteHandler -= new Ariel.MuteHandlerDelegate(SetMute);
    }

    public void CambiaVolume(float volume)
    {
        Debug.Log("Volume" + gameObject.name + " settato a" + volume);
        _currentVolume = _startingVolume * volume * Ariel._MasterVolume;
		if(Ariel._mute){
			_source.volume = 0;
		} else {
	        _source.volume = _currentVolume;
		}
    }

    public void SetMute(bool mute)
    {
        if (mute)
        {
            _source.volume = 0;
        }
        else
        {
            _source.volume = _currentVolume;
        }
    }
	void Update () {
	
	}
}
