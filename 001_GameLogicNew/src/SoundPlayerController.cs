/*
 * Plays hero voice clips on one AudioSource per hero type, and fades out the previous hero's
 * source when another hero starts speaking. Start pairs each name in RoleRunLogic.HeroTypeNameArr
 * with the AudioSource at the same index on this GameObject. PlaySoundByName restarts a hero's
 * source with a clip from SoundController. FadeSoundByType marks a source as fading, and Update
 * lowers its volume each frame until it is silent, with fadingCount letting Update skip the loop
 * when nothing fades.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * Player Sound Player Controller
 */

public class PlayerSoundState{
    public AudioSource audioSource;
    public bool isFading;
    public float fadingSpeed;
}

public class SoundPlayerController : MonoBehaviour
{

    public static SoundPlayerController m_pIns = null;
    //======================PlayerSound======================//
    private Dictionary<string, PlayerSoundState> playerSoundStates;
    private int fadingCount = 0;
    private string currentPlayerSoundType = string.Empty;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        AudioSource[] sources = gameObject.GetComponents<AudioSource>();
        // There must be at least as many AudioSources as hero types; otherwise the map is not
        // built and an error is logged.
        if (RoleRunLogic.HeroTypeNameArr.Length <= sources.Length)
        {
            playerSoundStates = new Dictionary<string, PlayerSoundState>();
            for (int i = 0; i < RoleRunLogic.HeroTypeNameArr.Length; i++)
            {
                PlayerSoundState state = new PlayerSoundState();
                state.audioSource = sources[i];
                state.isFading = false;
                playerSoundStates.Add(RoleRunLogic.HeroTypeNameArr[i], state);
            }
        }
        else
        {
            Debug.LogError(">>>>>>>>>>>>>>>>>>>Player's audio source less " + RoleRunLogic.HeroTypeNameArr.Length + "\t" + sources.Length);
        }
    }

    /*
     * <summary>
     * 播放音效
     * </summary>
     * <param name="_heroType">Hero的类型</param>
     * <param name="_soundName">Hero的概况命名规则</param>
     */
    public void PlaySoundByName(string _heroType, string _soundName)
    {
		// The clip name is the hero type followed by the sound name; when no clip is found, the
		// method returns before changing anything.
		AudioClip tClip = SoundController.m_pIns.GetSoundClipByName(_heroType + _soundName);
		if(null == tClip){
			return;
		}
        // The hero type must be a name from HeroTypeNameArr, because the dictionary indexer throws
        // KeyNotFoundException for any other key.
        PlayerSoundState state=playerSoundStates[_heroType];
        if (state!=null && state.audioSource!=null)
        {
			if(AudioManager.m_pIns != null){
				// Volume is reset from AudioManager on every play, which also restores a source
				// that an earlier fade brought to zero.
				state.audioSource.volume = AudioManager.m_pIns.m_SoundVolume;
			}
            state.audioSource.Stop();
            state.audioSource.clip = tClip;
            state.audioSource.Play();
            // Only a switch to a different hero fades the old source; replaying the same hero just
            // restarts its own source.
            if (currentPlayerSoundType != string.Empty && _heroType != currentPlayerSoundType)
            {
                FadeSoundByType(currentPlayerSoundType);
            }
            currentPlayerSoundType = _heroType;
        }
        else
        {
            Debug.LogError("PlaySoundByName>>>>>>>>>>>>>>>>>>>PlayerSoundState is null! ");
        }
    }

    /*
     * <summary>
     * 淡出将要关闭的角色音源
     * </summary>
     * <param name="_heroType">需要关闭的角色类型</param>
     */
    public void FadeSoundByType(string _heroType = "")
    {
        if (_heroType == string.Empty)
            return;
        PlayerSoundState state=playerSoundStates[_heroType];
        if (state!=null && state.audioSource!=null)
        {
            state.isFading = true;
            // At a speed of 1 per second, a source at volume 1 fades to silence in about one
            // second, and one at 0.5 in about half a second.
            state.fadingSpeed = 1f;
            fadingCount++;
        }
        else
        {
            Debug.LogError("FadeSoundByType>>>>>>>>>>>>>>>>>>>PlayerSoundState is null! ");
        }
    }

    void Update()
    {
        if (fadingCount > 0)//有音源开始Fading
        {
            int tCount = 0;
            for(int i = 0;i < RoleRunLogic.HeroTypeNameArr.Length ; i++){
                PlayerSoundState state=playerSoundStates[RoleRunLogic.HeroTypeNameArr[i]];
                if (state!=null && state.audioSource!=null && state.isFading)
                {
                    state.audioSource.volume -= state.fadingSpeed * Time.deltaTime;
                    // AudioSource volume does not go below 0, so this check is met once the fade
                    // reaches silence.
                    if (state.audioSource.volume <= 0f)
                    {
                        state.isFading = false;
                        fadingCount--;
                    }
                }else{
                    tCount++;
                }
            }
            // When no source is fading but the counter is still positive, for example after
            // FadeSoundByType ran twice for one type, the counter is reset to 0 so the loop stops.
            if(tCount == RoleRunLogic.HeroTypeNameArr.Length){
                fadingCount = 0;
            }
        }
    }
}
