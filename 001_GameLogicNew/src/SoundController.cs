/*
 * Plays named sounds from Resources/Sounds. Clips are loaded on first use and cached by name. The
 * first play of a name adds a dedicated AudioSource to this GameObject and keeps it, so that name
 * can be stopped on its own and is not restarted while it is still sounding.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 音效播放：按名字从 Resources/Sounds 载入音效，每个音效用自己的音源播放，便于按名字停止
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController m_pIns = null;

    private IDictionary<string, AudioClip> clipMap = new Dictionary<string, AudioClip>();

    private IDictionary<string, AudioSource> sourceMap = new Dictionary<string, AudioSource>();

    void Awake()
    {
        m_pIns = this;
    }

    public AudioClip GetSoundClipByName(string _soundName)
    {
        if (!clipMap.ContainsKey(_soundName))
        {
            // A name with no clip in Resources caches a null clip.
            clipMap.Add(_soundName, Resources.Load<AudioClip>("Sounds/" + _soundName));
        }
        return clipMap[_soundName];
    }

    /// <summary>
    /// 同名音效还在播放时不重新开始（如闪电预警音每帧都会请求播放）
    /// </summary>
    public void PlaySoundByName(string _soundName)
    {
        AudioSource source = sourceMap.GetValueByKey(_soundName);
        if (source == null)
        {
            // Sources are never removed, so there is one per distinct name ever played.
            source = gameObject.AddComponent<AudioSource>();
            source.clip = GetSoundClipByName(_soundName);
            sourceMap.Add(_soundName, source);
        }
        if (source.isPlaying)
        {
            return;
        }
        // The volume is read at each start, so a volume change takes effect from the next play.
        source.volume = AudioManager.m_pIns.m_SoundVolume;
        source.Play();
    }

    public void StopSound(string _soundName)
    {
        // A name that was never played has no source, so nothing happens. Stopping keeps the
        // source for reuse.
        AudioSource source = sourceMap.GetValueByKey(_soundName);
        if (source != null)
        {
            source.Stop();
        }
    }
}
