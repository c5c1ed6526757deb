// Stand-in for Unity's serialization (engine): which fields of a component Unity keeps (public or
// [SerializeField], not static, readonly or [NonSerialized], of a type Unity can store), how Instantiate copies
// them, what the inspector would have filled in a prefab or a scene, and the field lines of a prefab file.
// Engine.FillInspectorFields(component) fills as the inspector would have: a null field of a Component type is
// linked to a component of its type on the same object or to the live instance of a scene singleton, else it
// gets a blank child object named after the field carrying that component (a GameObject field gets the child
// itself); a null field of another engine asset type gets a blank placeholder; a null array, List<T> or
// [Serializable] class an empty one; an empty slot of an array the code sized a blank child. Children made so
// are filled too, down to a depth of 3. A field of the component's own class, or one its class's code stores
// into, is left null.
// Engine.SetPrefabField(object, line) applies a field line of a prefab file (Resources.cs) to the first
// component of the object that has the field:
//   field = value      a number, string or enum; "x y z" for a Vector3 ("tag = X" and "layer = N" set the
//                      object's own)
//   field: A B         a child named after the field, carrying the components A and B (and the field's class),
//                      linked to the field; for a list or an array, one element for each class named (a component
//                      on a child of its own, GameObject a blank child, another class a new instance)
//   field: Dir/Name    the prefab asset at that path under Resources (in a list: one element each)
//   field: @path       the object at that path from the prefab's top (in a list: "@Name", the child Name)
//   child Name: A B    a child that no field links, carrying A and B
//   Name.line          any of these lines for the child Name, which an earlier line made
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Engine
    {
        const int FillDepth = 3;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        public static void FillInspectorFields(Component component) { Fill(component, 0); }

        static void Fill(Component c, int depth)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(c);
                if (value is Array slots && depth < FillDepth) FillSlots(c, f.Name, slots, depth);
                if (value != null) continue;
                if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    // A field of the component's own class is a link between peers: no copy of itself is made.
                    if (depth >= FillDepth || t.IsAbstract || t.IsInterface || t.IsInstanceOfType(c) || SetByCode(f)) continue;
                    // As the author would have linked it: a component of that type on the same object, or the
                    // scene's live instance of a class that keeps one of itself, before any blank child.
                    Object linked = t == typeof(GameObject) || t == typeof(Transform) ? null : (Object)c.GetComponent(t) ?? LiveInstance(t);
                    if (linked != null) { f.SetValue(c, linked); continue; }
                    GameObject child = AddChild(c.transform, f.Name);
                    child.SetActive(false);
                    if (t == typeof(GameObject)) f.SetValue(c, child);
                    else
                    {
                        Component added = child.AddComponent(t);
                        f.SetValue(c, added);
                        Fill(added, depth + 1);
                    }
                    child.SetActive(true);
                }
                else if (typeof(Object).IsAssignableFrom(t))
                {
                    if (t.IsAbstract || t == typeof(Object) || t == typeof(TextAsset)) continue;
                    Object asset = (Object)Activator.CreateInstance(t, true);
                    asset.name = f.Name;
                    f.SetValue(c, asset);
                }
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    f.SetValue(c, Activator.CreateInstance(t, true));
            }
        }

        /// <summary>The empty slots of an array of objects that the code sized: blank children, as the inspector filled them.</summary>
        static void FillSlots(Component c, string name, Array slots, int depth)
        {
            Type t = slots.GetType().GetElementType();
            if (t != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract)) return;
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots.GetValue(i) != null) continue;
                GameObject child = AddChild(c.transform, name + i);
                if (t == typeof(GameObject)) { slots.SetValue(child, i); continue; }
                Component added = child.AddComponent(t);
                slots.SetValue(added, i);
                Fill(added, depth + 1);
            }
        }

        /// <summary>A blank child of parent named name, carrying the components of the classes named.</summary>
        static GameObject AddChild(Transform parent, string name, params string[] types)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent, false);
            foreach (string type in types) child.AddComponent(FindType(type));
            return child;
        }

        /// <summary>FillInspectorFields for every component of the object, as a child at that depth.</summary>
        internal static void FillInspectorFields(GameObject go, int depth)
        {
            foreach (Component c in go.GetComponents<Component>()) Fill(c, depth);
        }

        /// <summary>A field line of a prefab file, on root (see the header).</summary>
        internal static void SetPrefabField(GameObject root, string line)
        {
            bool isValue = line.IndexOf('=') >= 0 && (line.IndexOf(':') < 0 || line.IndexOf('=') < line.IndexOf(':'));
            int at = isValue ? line.IndexOf('=') : line.IndexOf(':');
            string name = line.Substring(0, at).Trim(), rest = line.Substring(at + 1).Trim();
            string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // "Name.line": a line for the child Name.
            if (name.IndexOf('.') > 0) { SetPrefabField(root.transform.Find(name.Substring(0, name.IndexOf('.'))).gameObject, line.Substring(line.IndexOf('.') + 1)); return; }
            if (isValue && name == "tag") { root.tag = rest; return; }
            if (isValue && name == "layer") { root.layer = int.Parse(rest); return; }
            // "child Name: A B": a child of that name that no field links, carrying A and B.
            if (name.StartsWith("child "))
            {
                FillInspectorFields(AddChild(root.transform, name.Substring(6).Trim(), words), 1);
                return;
            }
            foreach (Component c in root.GetComponents<Component>())
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    if (f.Name != name) continue;
                    Type t = f.FieldType;
                    if (isValue && t == typeof(Vector3))
                    {
                        float[] v = Array.ConvertAll(words, x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
                        f.SetValue(c, new Vector3(v[0], v[1], v[2]));
                        return;
                    }
                    if (isValue) { f.SetValue(c, t.IsEnum ? Enum.Parse(t, rest) : Convert.ChangeType(rest, t, System.Globalization.CultureInfo.InvariantCulture)); return; }
                    Type element = t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
                    if (element != null)
                    {
                        // A list or array: one element a type named, a child carrying it or a blank asset.
                        IList items = (IList)Activator.CreateInstance(IsList(t) ? t : typeof(List<>).MakeGenericType(element));
                        for (int i = 0; i < words.Length; i++)
                        {
                            // "@Name": the child of that name that an earlier "child Name" line made.
                            if (words[i][0] == '@') { Transform named = root.transform.Find(words[i].Substring(1)); items.Add(element == typeof(GameObject) ? named.gameObject : (object)named.GetComponent(element)); continue; }
                            if (words[i].Contains("/")) { items.Add(Resources.Load(words[i], element)); continue; }
                            Type et = FindType(words[i]);
                            if (!typeof(Component).IsAssignableFrom(et) && et != typeof(GameObject)) { items.Add(Activator.CreateInstance(et, true)); continue; }
                            GameObject item = AddChild(root.transform, name + i);
                            items.Add(et == typeof(GameObject) ? item : (object)item.AddComponent(et));
                        }
                        foreach (object made in items) if (made is Component part) Fill(part, 1);
                        if (t.IsArray) { Array array = Array.CreateInstance(element, items.Count); items.CopyTo(array, 0); f.SetValue(c, array); }
                        else f.SetValue(c, items);
                        return;
                    }
                    // "@path": the object at that path from the prefab's top, made by an earlier "child" line.
                    if (rest[0] == '@') { Transform linked = root.transform.root.Find(rest.Substring(1)); f.SetValue(c, t == typeof(GameObject) ? linked.gameObject : (object)linked.GetComponent(t)); return; }
                    if (rest.Contains("/")) { f.SetValue(c, Resources.Load(rest, t)); return; }
                    GameObject child = AddChild(root.transform, name, words);
                    f.SetValue(c, t == typeof(GameObject) ? child : (object)(child.GetComponent(t) ?? child.AddComponent(t)));
                    FillInspectorFields(child, 1);
                    return;
                }
            Debug.LogError("Prefab " + root.name + ": no field " + name);
        }

        static readonly Dictionary<FieldInfo, bool> s_SetByCode = new Dictionary<FieldInfo, bool>();

        /// <summary>Whether the code of the field's class stores into it (an stfld in its IL, not a "= null" initializer):
        /// then the field is the script's own state, which the author left empty in the inspector.</summary>
        static bool SetByCode(FieldInfo field)
        {
            bool set;
            if (s_SetByCode.TryGetValue(field, out set)) return set;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (MethodBase m in field.DeclaringType.GetMethods(all).Cast<MethodBase>().Concat(field.DeclaringType.GetConstructors(all)))
            {
                byte[] il = m.GetMethodBody()?.GetILAsByteArray();
                for (int i = 0; il != null && !set && i + 4 < il.Length; i++)
                    if (il[i] == 0x7D && il[i + 4] == 0x04 && !(i > 0 && il[i - 1] == 0x14 && m.IsConstructor))
                        try { set = field.Module.ResolveField(BitConverter.ToInt32(il, i + 1)) == field; } catch (ArgumentException) { }
                if (set) break;
            }
            return s_SetByCode[field] = set;
        }

        /// <summary>The value of a static field of type t on t (m_pIns, m_pInstance, instance), if it is set.</summary>
        static Object LiveInstance(Type t)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == t && f.GetValue(null) is Object o && o != null) return o;
            return null;
        }

        /// <summary>The fields Unity serializes on a type, its base classes' private [SerializeField] ones included.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] found;
            if (s_Fields.TryGetValue(type, out found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
                        list.Add(f);
            return s_Fields[type] = list.ToArray();
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && !IsList(t.GetElementType()) && IsSerializable(t.GetElementType());
            if (IsList(t)) return !t.GetGenericArguments()[0].IsArray && IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return !t.IsGenericType && (t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false));
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        // ---- Instantiate ----

        /// <summary>A copy of the object; for a GameObject (or a component: its object) the whole hierarchy with
        /// its components and serialized fields, references inside the hierarchy pointing at the copy. The copy
        /// is a root of the scene, and its scripts wake.</summary>
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (src == null) return original.Copy();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject dst;
            s_MakingAsset++;
            try { dst = CloneTree(src, null, map); }
            finally { s_MakingAsset--; }
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (FieldInfo f in SerializedFields(pair.Key.GetType()))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map, 0));
            dst.name = src.name + "(Clone)";
            dst.transform.localPosition = src.transform.position;
            dst.transform.localRotation = src.transform.rotation;
            SetInScene(dst, true);
            s_Roots.Add(dst);
            Refresh(dst);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour) ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>A serialized value as Unity copies it: engine objects by reference (remapped into the copy),
        /// arrays, lists and [Serializable] classes member by member.</summary>
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            Object o = v as Object;
            if (o != null)
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            if (depth > 7) return null;
            Array a = v as Array;
            if (a != null)
            {
                Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (IsList(v.GetType()))
            {
                IList r = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth + 1));
                return r;
            }
            object copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
            for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, IsSerializable(f.FieldType) && !f.IsDefined(typeof(NonSerializedAttribute), false) ? CopyValue(f.GetValue(v), map, depth + 1) : f.GetValue(v));
            return copy;
        }
    }
}
