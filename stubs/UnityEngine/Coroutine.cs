// Stand-in for UnityEngine.YieldInstruction, Coroutine and WaitForSeconds (engine): what a coroutine yields.
// The frame loop (Engine) resumes a coroutine after Update: the next frame for null, once the game time has
// passed for WaitForSeconds, when a WWW is done, when a nested Coroutine (or yielded IEnumerator) has ended.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal object m_Wait;
        internal float m_Until;
        internal int m_Frame;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
}
