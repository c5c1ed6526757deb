/*
 * Hands an audio source to the static AudioManager instance for playback, chosen either from a
 * 1-based array or from this object's own AudioSource component, with m_bNeedLoop as the loop
 * flag.
 */
using UnityEngine;

public class MusicController:MonoBehaviour{
	public AudioSource[] m_audioSource;

	public bool m_bNeedLoop=true;

	public static MusicController m_pIns=null;

	void Start () {
	}
	
	void Awake(){
		m_pIns=this;
	}

	public void PlayMusicByIndex(int MusicIndex){

		// MusicIndex is 1-based: index 1 plays m_audioSource[0].
		if(m_audioSource[MusicIndex-1]!=null&&AudioManager.m_pIns!=null){
			AudioManager.m_pIns.SetSourceAndPlay(m_audioSource[MusicIndex-1],m_bNeedLoop);
		}
	}

	public void PlayOriginalMusic(){
		
		AudioSource pAudio=(AudioSource)this.gameObject.GetComponent(typeof(AudioSource));
		
		if(pAudio!=null&&AudioManager.m_pIns!=null)
		{
			AudioManager.m_pIns.SetSourceAndPlay(pAudio,m_bNeedLoop);	
		}
	}
}
