// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (engine): the phone's keys and touch screen,
// fed by the host between frames through two plain calls:
//   Input.FeedKey(KeyCode key)            the key is held during the next frame: GetKey and GetKeyDown are true
//                                         in it (feed it again to keep holding it).
//   Input.FeedTouches(params Touch[] t)   queues the touches of one frame: each frame takes the next queued set
//                                         (none queued: no touch). A one-finger swipe is three calls, e.g.
//                                         Began at p, Moved at p+d/2, Ended at p+d, over three frames.
// As on a phone, the mouse follows the first touch: button 0 is held while a touch is down, mousePosition is
// where the last touch was.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // The keys the game reads.
    public enum KeyCode { Escape = 27, Space = 32, A = 97, D = 100, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

    public static class Input
    {
        static HashSet<KeyCode> s_Fed = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Before = new HashSet<KeyCode>();
        static readonly Queue<Touch[]> s_TouchQueue = new Queue<Touch[]>();
        static Touch[] s_Touches = new Touch[0];
        static Vector3 s_Mouse;

        public static bool multiTouchEnabled { get; set; } = true;

        public static void FeedKey(KeyCode key) { s_Fed.Add(key); }
        public static void FeedTouches(params Touch[] touches) { s_TouchQueue.Enqueue(touches); }

        internal static void NextFrame()
        {
            s_Before = s_Held;
            s_Held = s_Fed;
            s_Fed = new HashSet<KeyCode>();
            s_Touches = s_TouchQueue.Count > 0 ? s_TouchQueue.Dequeue() : new Touch[0];
            if (s_Touches.Length > 0) s_Mouse = s_Touches[0].position;
        }

        internal static void Reset()
        {
            s_Fed.Clear();
            s_Held.Clear();
            s_Before.Clear();
            s_TouchQueue.Clear();
            s_Touches = new Touch[0];
            s_Mouse = Vector3.zero;
            multiTouchEnabled = true;
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Held.Contains(key) && !s_Before.Contains(key); }

        public static Touch[] touches
        {
            get
            {
                Touch[] t = multiTouchEnabled || s_Touches.Length <= 1 ? s_Touches : new[] { s_Touches[0] };
                return (Touch[])t.Clone();
            }
        }

        public static int touchCount { get { return multiTouchEnabled ? s_Touches.Length : Math.Min(1, s_Touches.Length); } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static Vector3 mousePosition { get { return s_Mouse; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_Touches.Length > 0 && s_Touches[0].phase != TouchPhase.Ended && s_Touches[0].phase != TouchPhase.Canceled;
        }
    }
}
