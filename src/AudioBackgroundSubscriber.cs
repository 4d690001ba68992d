/*
 * Scales a background AudioSource by Ariel's background and master volumes, and silences it while
 * muted. Ariel adds it to objects that play background clips. It follows the background and mute
 * events only between OnEnable and OnDisable or OnDestroy.
 */
using UnityEngine;

public class AudioBackgroundSubscriber : MonoBehaviour {
    private float _startingVolume;

    private float _currentVolume;
    private AudioSource _source;

    void Awake()
    {
        _source = gameObject.audio;
        if (_source == null) {
             _source = gameObject.AddComponent<AudioSource>();
        }
        // The source's volume at Awake is the baseline: a source authored at 0.8, with background
        // 0.5 and master 1, plays at 0.4.
        _startingVolume = _source.volume;
        _currentVolume = _startingVolume;
        CambiaVolume(Ariel.GetVolume(Ariel.SoundType.BACK));
    }
	void Start () {

	}

    void OnEnable()
    {
        Ariel.BackgorundVolumeHandler += new Ariel.VolumeHandlerDelegate(CambiaVolume);
        Ariel.MuteHandler += new Ariel.MuteHandlerDelegate(SetMute);
    }

    void OnDisable()
    {
        Ariel.BackgorundVolumeHandler -= new Ariel.VolumeHandlerDelegate(CambiaVolume);
        Ariel.MuteHandler -= new Ariel.MuteHandlerDelegate(SetMute);
    }
    void OnDestroy()
    {
        Ariel.BackgorundVolumeHandler -= new Ariel.VolumeHandlerDelegate(CambiaVolume);
        Ariel.MuteHandler -= new Ariel.MuteHandlerDelegate(SetMute);
    }
    public void CambiaVolume(float volume)
    {
        _currentVolume = _startingVolume * volume * Ariel._MasterVolume;
		if(Ariel._mute){
			_source.volume = 0;
		} else {
	        _source.volume = _currentVolume;
		}
    }

    /// <summary>
    /// Restores the last computed volume instead of recomputing, relying on CambiaVolume having run
    /// in Awake.
    /// </summary>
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
