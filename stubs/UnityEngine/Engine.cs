// Stand-in for Unity's player loop (engine): not a Unity class; the host and the tests drive the game with it.
//   Engine.Frame()           one frame of 1/30 s: Time and Input advance and the plug-in's messages arrive; each
//                            live script gets Start (once), Update (in ExecutionOrder); then Invoke timers,
//                            coroutines and animation end events; then LateUpdate; then what was destroyed during
//                            the frame goes (OnDisable, OnDestroy).
//   Engine.Reset()           destroys the whole scene and resets Time, Input, the loaded assets and PlayerPrefs'
//                            memory (read again from its file).
//   Engine.ResourcesRoot     the folder Resources.Load reads (GAME_RESOURCES, else the first "Resources" folder
//                            found walking up from the current directory).
//   Engine.QuitRequested     set by Application.Quit.
//   Engine.FillInspectorFields(component)  what Unity's inspector would have filled (see Inspector.cs). To have
//                            it done before Awake, add the component to an inactive object, fill, then activate.
//   Engine.Call(target, method, args)  calls a script's method as Unity would (a button wired to it, a message):
//                            an exception is logged and the game goes on; a coroutine method's routine starts.
// A script's magic methods are found by reflection (private ones too) and cached per type; an exception in
// one is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        public const float FrameTime = 1f / 30f;
        public static bool QuitRequested;

        internal static int s_MakingAsset;                               // > 0: new objects are not in the scene
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> s_ToDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Queue<string[]> s_Messages = new Queue<string[]>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static string s_ResourcesRoot;

        class InvokeCall { public MonoBehaviour mb; public string name; public float time; public bool done; }

        public static string ResourcesRoot
        {
            get
            {
                if (s_ResourcesRoot != null) return s_ResourcesRoot;
                string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return s_ResourcesRoot = env;
                for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Resources")))
                        return s_ResourcesRoot = Path.Combine(d.FullName, "Resources");
                return s_ResourcesRoot = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
            }
            set { s_ResourcesRoot = value; }
        }

        /// <summary>The project's script execution order: scripts of a lower number start and update first (0 unless set).</summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

        public static void Frame()
        {
            WWW.WaitPending(FrameTime);
            Time.Advance(FrameTime);
            Input.NextFrame();
            while (s_Messages.Count > 0)
            {
                string[] m = s_Messages.Dequeue();
                GameObject go = GameObject.Find(m[0]);
                if (go != null) go.SendMessage(m[1], m[2]);
                else Debug.LogWarning("UnitySendMessage: no object " + m[0]);
            }
            MonoBehaviour[] scripts = s_Live.OrderBy(mb => ExecutionOrder.TryGetValue(mb.GetType(), out int order) ? order : 0).ToArray();
            foreach (MonoBehaviour mb in scripts)
                if (mb.m_Live && !mb.m_Started) { mb.m_Started = true; CallMagic(mb, "Start"); }
            foreach (MonoBehaviour mb in scripts)
                if (mb.m_Live && mb.m_Started) CallMagic(mb, "Update");
            RunInvokes();
            RunCoroutines();
            Animation.SendEvents();
            foreach (MonoBehaviour mb in scripts)
                if (mb.m_Live && mb.m_Started) CallMagic(mb, "LateUpdate");
            List<KeyValuePair<Object, float>> due = s_ToDestroy.FindAll(d => d.Value <= Time.time);
            s_ToDestroy.RemoveAll(d => d.Value <= Time.time);
            foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray()) DestroyNow(go);
            s_Roots.Clear();
            s_Live.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_ToDestroy.Clear();
            s_Messages.Clear();
            Time.Reset();
            Input.Reset();
            Resources.UnloadUnusedAssets();
            Animation.ForgetEvents();
            PlayerPrefs.Forget();
            AndroidJavaObject.Reset();
            QuitRequested = false;
        }

        // ---- the scene and the life cycle ----

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
                foreach (GameObject go in Tree(root)) yield return go;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.m_Children.ToArray())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            foreach (GameObject g in Tree(go)) g.m_InScene = inScene;
        }

        /// <summary>Brings the scripts of go and its children in line with their state: Awake once the object is
        /// live, OnEnable/OnDisable as they start or stop running; deactivation stops their coroutines.</summary>
        internal static void Refresh(GameObject go)
        {
            RefreshComponents(go);
            foreach (Transform child in go.transform.m_Children.ToArray()) Refresh(child.gameObject);
        }

        internal static void RefreshComponents(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                if (go.isLive && !mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    CallMagic(mb, "Awake");
                }
                bool live = go.isLive && mb.m_Enabled && !mb.m_Dying && !mb.m_Destroyed;
                if (live && !mb.m_Live)
                {
                    mb.m_Live = true;
                    s_Live.Add(mb);
                    CallMagic(mb, "OnEnable");
                }
                else if (!live && mb.m_Live)
                {
                    mb.m_Live = false;
                    s_Live.Remove(mb);
                    CallMagic(mb, "OnDisable");
                }
                if (!go.isLive) StopCoroutines(mb);
            }
        }

        internal static void Destroy(Object obj, float t) { s_ToDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>(Tree(go));
                foreach (GameObject g in tree) g.m_Dying = true;
                Refresh(go);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray()) Bury(c);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                s_Roots.Remove(go);
                foreach (GameObject g in tree) g.m_Destroyed = true;
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (comp is MonoBehaviour)
            {
                ((MonoBehaviour)comp).m_Dying = true;
                RefreshComponents(comp.gameObject);
            }
            if (comp != null)
            {
                Bury(comp);
                comp.gameObject.m_Components.Remove(comp);
            }
            obj.m_Destroyed = true;
        }

        static void Bury(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_Awoken) CallMagic(mb, "OnDestroy");
                CancelInvoke(mb, null);
                StopCoroutines(mb);
            }
            c.m_Destroyed = true;
        }

        // ---- calling scripts ----

        /// <summary>The method of that name declared on type or a base class, with no parameter (or one, if
        /// oneArg); null when there is none.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool oneArg)
        {
            (Type, string, bool) key = (type, name, oneArg);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && m.GetParameters().Length <= (oneArg ? 1 : 0) && !m.IsGenericMethod)
                        if (found == null || m.GetParameters().Length > found.GetParameters().Length) found = m;
            s_Methods[key] = found;
            return found;
        }

        static void CallMagic(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m != null) Call(mb, m, null);
        }

        /// <summary>Calls m on target; an exception is logged. A coroutine method's routine is started.</summary>
        public static void Call(Object target, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>A class by full name, or by name in the global namespace or in UnityEngine, in any loaded assembly.</summary>
        public static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                found = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
                if (found != null) break;
            }
            if (found != null) s_Types[name] = found;
            return found;
        }

        /// <summary>What the phone's plug-in does with UnitySendMessage: the method of that object is called with
        /// the message at the start of the next frame.</summary>
        internal static void SendMessageNextFrame(string objectName, string methodName, string message)
        {
            s_Messages.Enqueue(new[] { objectName, methodName, message });
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string name, float time)
        {
            s_Invokes.Add(new InvokeCall { mb = mb, name = name, time = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (InvokeCall c in s_Invokes)
                if (c.mb == (object)mb && (name == null || c.name == name)) c.done = true;
            s_Invokes.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (InvokeCall c in s_Invokes.ToArray())
            {
                if (c.done || c.time > Time.time) continue;
                c.done = true;
                MethodInfo m = FindMethod(c.mb.GetType(), c.name, false);
                if (m != null) Call(c.mb, m, null);
                else Debug.LogError("Trying to Invoke method: " + c.mb.GetType().Name + "." + c.name + " couldn't be called.");
            }
            s_Invokes.RemoveAll(c => c.done);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.gameObject.isLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = mb, m_Routine = routine };
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in s_Coroutines)
                if (c.m_Owner == (object)mb) c.m_Done = true;
        }

        static void Step(Coroutine c)
        {
            c.m_Frame = Time.frameCount;
            bool more;
            try { more = c.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.m_Done) { c.m_Done = true; return; }
            object y = c.m_Routine.Current;
            if (y is IEnumerator) y = StartCoroutine(c.m_Owner, (IEnumerator)y);
            if (y is WaitForSeconds) c.m_Until = Time.time + ((WaitForSeconds)y).m_Seconds;
            c.m_Wait = y;
        }

        static bool Ready(Coroutine c)
        {
            if (c.m_Done || c.m_Frame == Time.frameCount) return false;
            if (c.m_Wait is WaitForSeconds) return Time.time >= c.m_Until;
            if (c.m_Wait is WWW) return ((WWW)c.m_Wait).isDone;
            if (c.m_Wait is Coroutine) return ((Coroutine)c.m_Wait).m_Done;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (Ready(c)) Step(c);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }
    }
}
