/*
 * Keeps a voice AudioSource at its starting volume multiplied by Ariel's voice and master volumes,
 * zeroed while muted. It follows the voice and mute events only while enabled.
 */
using UnityEngine;

public class AudioVoiceSubscriber : MonoBehaviour {
    private float _startingVolume;
    private float _currentVolume;
    private AudioSource _source;

	void Awake () {
        _source = gameObject.audio;
        if (_source == null)
        {
            _source = gameObject.AddComponent<AudioSource>();
        }
        _startingVolume = _source.volume;
        _currentVolume = _startingVolume;
        CambiaVolumeVoce(Ariel.GetVolume(Ariel.SoundType.VOICE));
	}
	void Start () {

	}

    void OnEnable()
    {
        Ariel.VoiceVolumeHandler += new Ariel.VolumeHandlerDelegate(CambiaVolumeVoce);
        Ariel.MuteHandler += new Ariel.MuteHandlerDelegate(SetMute);
    }

    /// <summary>
    /// Unhooks both handlers; a disabled source keeps its last volume.
    /// </summary>
    void OnDisable()
    {
        Ariel.VoiceVolumeHandler -= new Ariel.VolumeHandlerDelegate(CambiaVolumeVoce);
        Ariel.MuteHandler -= new Ariel.MuteHandlerDelegate(SetMute);
    }

    public void CambiaVolumeVoce(float volume)
    {
        Debug.Log("Volume" + gameObject.name + " settato a" + volume);
        // For example, starting 1, voice 0.5 and master 0.5 during a fade give 0.25. The value is
        // kept so that unmuting restores it.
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
