/*
 * Keeps one background-music source at a time, along with the music and sound volumes.
 * SetSourceAndPlay stops the previous source when a different one takes over, and it applies the
 * current music volume before playing. UpdateMusicVolume changes the playing source at once, but
 * the sound volume is only stored. SetPause goes through the global AudioListener, so it reaches
 * every source.
 */
using UnityEngine;

/// <summary>
/// 音量管理：背景音乐的播放与音量，音效音量 m_SoundVolume 供各音效音源播放前读取
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager m_pIns = null;

    public float m_MusicVolume = 1f;

    public float m_SoundVolume = 1f;

    // 当前的背景音乐音源
    private AudioSource curMusicSource;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// 换成这个音源播放背景音乐，之前的背景音乐停止
    /// </summary>
    public void SetSourceAndPlay(AudioSource _source, bool _loop)
    {
        // Passing the source that is already current skips Stop and simply plays it again with the
        // new loop flag.
        if (curMusicSource != null && curMusicSource != _source)
        {
            curMusicSource.Stop();
        }
        curMusicSource = _source;
        curMusicSource.loop = _loop;
        curMusicSource.volume = m_MusicVolume;
        curMusicSource.Play();
    }

    public void UpdateMusicVolume(float _volume)
    {
        m_MusicVolume = _volume;
        if (curMusicSource != null)
        {
            curMusicSource.volume = _volume;
        }
    }

    public void UpdateSoundVolume(float _volume)
    {
        m_SoundVolume = _volume;
    }

    /// <summary>
    /// 暂停或恢复全部声音
    /// </summary>
    public void SetPause(bool _pause)
    {
        AudioListener.pause = _pause;
    }
}
