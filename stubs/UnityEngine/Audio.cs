// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener (engine): no sound is made; a source keeps its
// values and "plays" from Play() until its clip's length has passed (clips are placeholders of 1 s), or until Stop()
// when it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;

        internal AudioClip() { }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        float m_StartTime;

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public bool isPlaying
        {
            get { return m_Playing && clip != null && (loop || Time.time - m_StartTime < clip.length); }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
        }

        public void Stop() { m_Playing = false; }
    }
}
