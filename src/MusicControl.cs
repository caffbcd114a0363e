/*
 * Plays one looping background track at a time from clips loaded in Awake, and every play path
 * checks GameSave's sound flag first. _CurrentMusic lets ResumeMusic restart after PauseMusic and
 * lets PlayMusic skip a request for the track already playing. StopMusic and a disabled sound flag
 * clear it.
 */
using UnityEngine;

/// <summary>
/// Background music singleton; _CurrentMusic tracks the current track, with Length meaning none.
/// </summary>
public class MusicControl : MonoSingleton<MusicControl> {

    AudioSource _MusicSource;
    /// <summary>
    /// Indexed by MusicEnum; only the Menu and Game entries are filled in Awake.
    /// </summary>
    AudioClip[] _AudioClip = new AudioClip[(int)MusicEnum.Length];
    MusicEnum _CurrentMusic = MusicEnum.Length;

	void Awake () {
        if (_MusicSource == null)
        {
            _MusicSource = gameObject.AddComponent<AudioSource>();
        }
        _MusicSource.playOnAwake = false;
        _MusicSource.loop = true;

        _AudioClip[(int)MusicEnum.Menu] = getAudioClip("Audio/Music/Menu");
        _AudioClip[(int)MusicEnum.Game] = getAudioClip("Audio/Music/Game");
	}

    public void updateMusic(MusicEnum audioEnum)
    {
        if (GameSave.instance.sound)
        {
            PlayMusic(audioEnum);
        }
        else
        {
            StopMusic();
        }
    }
    
    public void PlayMusic(MusicEnum audioenum)
    {
        if (!GameSave.instance.sound)
        {
            // Clearing the track here means a later ResumeMusic does nothing while sound is off.
            _CurrentMusic = MusicEnum.Length;
            return;
        }
        // Requesting the current track again does not restart it.
        if (audioenum == _CurrentMusic)
        {
            return;
        }
        if (audioenum==MusicEnum.Length){
            return;
        }
        _CurrentMusic = audioenum;
        // The source is stopped before the clip is swapped, then played at a fixed volume of 0.5.
        _MusicSource.Stop();
        _MusicSource.clip = _AudioClip[(int)audioenum];
        _MusicSource.volume = 0.5f;
        _MusicSource.Play();
    }

    /// <summary>
    /// Keeps _CurrentMusic, so ResumeMusic knows which clip to play again.
    /// </summary>
    public void PauseMusic()
    {
        if (_MusicSource.isPlaying)
        {
            _MusicSource.Pause();
        }
    }

    public void ResumeMusic()
    {
        if (!GameSave.instance.sound ||_CurrentMusic==MusicEnum.Length){
            _CurrentMusic = MusicEnum.Length;
            return;
        }
        _MusicSource.clip = _AudioClip[(int)_CurrentMusic];
        _MusicSource.volume = 0.5f;
        _MusicSource.Play();
        
    }

    public void StopMusic()
    {
        if (_MusicSource.isPlaying)
        {
            _MusicSource.Stop();
        }
        // Clearing the track means the next PlayMusic call starts even the same track again.
        _CurrentMusic = MusicEnum.Length;
    }

    AudioClip getAudioClip(string path)
    {
        AudioClip audio = Resources.Load(path) as AudioClip;
        if (audio == null)
        {
            Debug.LogError("警告：音效加载所传递的路径 " + path + "错误");
        }
        return audio;
    }
}
