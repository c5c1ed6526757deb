// Stand-in for UnityEngine.Object and HideFlags (engine): the base of every engine object. A destroyed object
// compares equal to null ("fake null"), as in Unity. Instantiate and Destroy go through the stand-in's frame
// loop (Engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { HideInHierarchy = 1 }

    public class Object
    {
        static int s_NextId;
        int m_InstanceID = ++s_NextId;
        string m_Name = string.Empty;
        internal bool m_Destroyed;

        public HideFlags hideFlags;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        // A copy of this asset's values, as another object (Instantiate of what is not a GameObject).
        internal Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = ++s_NextId;
            copy.name = name + "(Clone)";
            return copy;
        }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null) return false;
            return this == o;
        }

        public override int GetHashCode() { return m_InstanceID; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroyed at the end of the current frame (or once t seconds of game time have passed).</summary>
        public static void Destroy(Object obj, float t) { if (obj != null) Engine.Destroy(obj, t); }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Nothing to mark: Application.LoadLevel loads no scene here, so every object outlives it.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Engine.Clone(original);
            Transform t = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        /// <summary>The first component of that type on an active object of the scene.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }
    }
}
