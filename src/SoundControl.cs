/*
 * Plays one-shot sound effects named by SoundEnum. Each clip is loaded from Resources on first use
 * and cached in a static array shared by every instance. PlaySound does nothing when sound is
 * switched off in GameSave. Otherwise it plays the clip through NGUITools at volume 0.6, or 1.0
 * for ReLive. If a clip fails to load, null is cached, so the load is tried again on the next
 * request.
 */
using UnityEngine;

public enum SoundEnum
{
    Brake,
    Gears,
    CarHorns,
    LevelUp,
    GameFail,
    TeachIn,
    TeachOut,
    Engine,
    Crash,
    ScoreCur,
    ScoreBest,
    ReLive,
    Button,
    Star,
    Score,
    TireImpact,
    ReadyGo,
    Gold,
    Warn,
    NewRecord,

    /// <summary>
    /// Length counts the sounds and sizes the cache, so it must stay last. A new sound needs an
    /// entry above it and a matching case in UpdateAudioClip.
    /// </summary>
    Length,
}

public class SoundControl : MonoSingleton<SoundControl> {
    static private AudioClip[] _AudioClips = new AudioClip[(int)SoundEnum.Length];
    public void PlaySound(SoundEnum _audio)
    {
        if (GameSave.instance.sound == false)
        {
            return;
        }
        AudioClip _audioClip = UpdateAudioClip(_audio);
        float fVolume = 0.6f;
        if (_audio == SoundEnum.ReLive)
        {
            fVolume = 1.0f;
        }
        if (_audioClip)
        {
            NGUITools.PlaySound(_audioClip, fVolume);
        }
        else
        {
            // When a clip is missing, nothing plays and the error log names the enum value.
            Debug.LogError("audio = null" + _audio);
        }
    }

    AudioClip UpdateAudioClip(SoundEnum _audio)
    {
        // Length is not a real sound and would index past the cache, so it returns null.
        if (_audio == SoundEnum.Length)
        {
            return null;
        }
        // An empty slot triggers a load, whether the clip was never requested or failed to load
        // before.
        if (_AudioClips[(int)_audio] == null)
        {
            AudioClip _clip = null;
            switch (_audio)
            {
                case SoundEnum.Brake:
                    _clip = getAudioClip("Audio/Sound/brake");
                    break;
                case SoundEnum.Gears:
                    _clip = getAudioClip("Audio/Sound/Gears");
                    break;
                case SoundEnum.CarHorns:
                    _clip = getAudioClip("Audio/Sound/CarHorns");
                    break;
                case SoundEnum.LevelUp:
                    _clip = getAudioClip("Audio/Sound/LevelUp");
                    break;
                case SoundEnum.GameFail:
                    _clip = getAudioClip("Audio/Sound/GameFail");
                    break;
                case SoundEnum.TeachIn:
                    _clip = getAudioClip("Audio/Sound/TeachIn");
                    break;
                case SoundEnum.TeachOut:
                    _clip = getAudioClip("Audio/Sound/TeachOut");
                    break;
                case SoundEnum.Engine:
                    _clip = getAudioClip("Audio/Sound/Engine");
                    break;
                case SoundEnum.Crash:
                    _clip = getAudioClip("Audio/Sound/Crash");
                    break;
                case SoundEnum.ScoreCur:
                    _clip = getAudioClip("Audio/Sound/ScoreCur");
                    break;
                case SoundEnum.ScoreBest:
                    _clip = getAudioClip("Audio/Sound/HighScore");
                    break;
                case SoundEnum.ReLive:
                    _clip = getAudioClip("Audio/Sound/ReLive");
                    break;
                case SoundEnum.Button:
                    _clip = getAudioClip("Audio/Sound/Button");
                    break;
                case SoundEnum.Star:
                    _clip = getAudioClip("Audio/Sound/Star");
                    break;
                case SoundEnum.Score:
                    _clip = getAudioClip("Audio/Sound/Score");
                    break;
                case SoundEnum.TireImpact:
                    _clip = getAudioClip("Audio/Sound/tire impact mid 2");
                    break;
                case SoundEnum.ReadyGo:
                    _clip = getAudioClip("Audio/Sound/ready go");
                    break;
                case SoundEnum.Gold:
                    _clip = getAudioClip("Audio/Sound/Gold");
                    break;
                case SoundEnum.Warn:
                    _clip = getAudioClip("Audio/Sound/Warn");
                    break;
                case SoundEnum.NewRecord:
                    _clip = getAudioClip("Audio/Sound/NewRecord");
                    break;



                // An enum value with no case here logs a message and caches null.
                default:
                    Debug.Log("！！！！！！！！！！！！！！没有枚举" + _audio + "的音效");
                    break;
            }
            _AudioClips[((int)_audio)] = _clip;
        }
        return _AudioClips[((int)_audio)];
    }

    AudioClip getAudioClip(string path)
    {
        AudioClip _clip = null;
        // The path is relative to a Resources folder and has no extension. If the asset is not an
        // AudioClip, the cast gives null.
        _clip = Resources.Load(path) as AudioClip;
        if (_clip == null)
        {
            Debug.LogError("！！！！！！！！！！！！！！音效位置：" + path + "错误");
        }
        return _clip;
    }
}
