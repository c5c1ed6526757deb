// The start: what Unity and the player's fingers do for the game, and nothing more.
//   GameHost.Start()        starts the game as a new process would (its static values as it first had them, the
//                           last start's static instances and events forgotten) and loads the scene Unity would
//                           load: the "UI Root" object (UILogic) with its "PopPackage" child (PopPackageLogic),
//                           and one object for each scene singleton of the game: each MonoBehaviour that keeps a
//                           static instance of itself (m_pIns, m_pInstance or instance, set in its Awake) and
//                           that no prefab under Resources/ carries (built from Resources/Scene/<class>.prefab
//                           where the scene gave it more); and "QBPlugin", the object the login plug-in answers
//                           (QBLogic, Resources/Scene/QBPlugin.prefab). Every object is built inactive with its
//                           inspector fields filled, then all are activated: each Awake sees its fields, and
//                           every Awake comes before the first Start.
//   GameHost.Run(line)      does one command and returns what the host shows (the game's log goes to standard
//                           output through Debug.Log); a blank line or one starting with # does nothing:
//     frames N                  runs N frames of 1/30 s
//     call [path: ]Type.Method [arg]  taps a button wired in a prefab to that method of the live component of that
//                               type (on the object at that path, when one is named); an arg goes to a method of one
//                               parameter, converted to its type. Refused, with nothing done: a disabled component,
//                               and a method that no button is wired to (IsButton, Buttons.txt)
//     click path/of/button      fires the onClick of the NGUI button at that object path (a button the code wires)
//     type path/of/input: text  types the text into the UIInput at that object path
//     key KeyCode               holds that key down for one frame (and runs it)
//     swipe left|right|up|down  a one-finger swipe across the middle of the screen (and runs its three frames)
//     labels                    the path and text of every active UILabel: the screen, as text
//     quit                      ends the program (Engine.QuitRequested)
// An object path runs from a root of the scene through the shown objects, as labels prints it; "path#n" is the
// nth object shown at that path (a row of a list), and in call and type the path ends at the first ':'.
// As in Unity, an exception in what a call or a click runs is logged (Engine.Call) and the game goes on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class GameHost
{
    // Their Awake reads RoleModel, RoleLogic or MainPanelLogic (which loads the main panel, whose panels read
    // the other singletons), so they wake after the rest.
    static readonly string[] s_WakeLast = { "CharacterManager", "DemonTrailControl", "RoleControl" };
    static readonly Dictionary<string, Vector2> s_Swipes = new Dictionary<string, Vector2>
    {
        { "left", Vector2.left }, { "right", Vector2.right }, { "up", Vector2.up }, { "down", Vector2.down },
    };
    static readonly List<GameObject> s_Scene = new List<GameObject>();
    const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static void Start()
    {
        Engine.Reset();
        ForgetStatics();
        // The project's script execution order: the saves are loaded (GameRunningData.Start) before other scripts start.
        Engine.ExecutionOrder[typeof(GameRunningData)] = -1;
        s_Scene.Clear();
        GameObject uiRoot = Build("UI Root", typeof(UILogic));
        GameObject popPackage = Build("PopPackage", typeof(PopPackageLogic));
        popPackage.transform.SetParent(uiRoot.transform, false);
        popPackage.SetActive(true);
        s_Scene.Add(uiRoot);
        s_Scene.AddRange(SceneSingletons().Where(t => uiRoot.GetComponentInChildren(t, true) == null)
            .OrderBy(t => Array.IndexOf(s_WakeLast, t.Name)).ThenBy(t => t.Name)
            .Select(t => File.Exists(Path.Combine(Engine.ResourcesRoot, "Scene", t.Name + ".prefab")) ? Place(Resources.Load<GameObject>("Scene/" + t.Name)) : Build(t.Name, t)));
        s_Scene.Add(Place(Resources.Load<GameObject>("Scene/QBPlugin")));
        foreach (GameObject go in s_Scene) go.SetActive(true);
    }

    // A start is a new process: the game's static values go back to those it started with, and its static instances
    // (a class's static field of its own class, Singleton<T>'s) and static events of the last start are forgotten.
    static Dictionary<FieldInfo, object> s_FirstStatics;

    static void ForgetStatics()
    {
        Type[] types = typeof(UILogic).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
        FieldInfo[] fields = types.SelectMany(t => t.GetFields(Statics)).Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
        if (s_FirstStatics == null)
            s_FirstStatics = fields.Where(f => f.FieldType.IsValueType || f.FieldType == typeof(string)).ToDictionary(f => f, f => f.GetValue(null));
        foreach (FieldInfo f in fields)
            if (s_FirstStatics.TryGetValue(f, out object first)) f.SetValue(null, first);
            else if (f.FieldType == f.DeclaringType || typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        foreach (Type t in types.Where(t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
            typeof(Singleton<>).MakeGenericType(t).GetField("_instance", Statics).SetValue(null, null);
    }

    static GameObject Build(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Component c in components.Select(go.AddComponent).ToList()) Engine.FillInspectorFields(c);
        return go;
    }

    // A scene object whose Unity scene gave it more than its class (components beside it, children, values) is
    // saved as a prefab under Resources/Scene/, named after the class.
    static GameObject Place(GameObject saved)
    {
        saved.SetActive(false);
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(saved);
        go.name = saved.name;
        return go;
    }

    static IEnumerable<Type> SceneSingletons()
    {
        // The classes a prefab names (a scene object's own class on its Resources/Scene/<class>.prefab aside).
        HashSet<string> onPrefabs = new HashSet<string>(Directory.EnumerateFiles(Engine.ResourcesRoot, "*.prefab", SearchOption.AllDirectories)
            .SelectMany(file => File.ReadLines(file).Where(line => !line.TrimStart().StartsWith("#")).SelectMany(line => line.Split(' ', ':', '\t'))
                .Where(word => Path.GetFileName(Path.GetDirectoryName(file)) != "Scene" || word != Path.GetFileNameWithoutExtension(file))));
        return typeof(UILogic).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract && !t.ContainsGenericParameters
            && !onPrefabs.Contains(t.Name) && !onPrefabs.Contains(t.FullName)
            && new[] { "m_pIns", "m_pInstance", "instance" }.Any(n => t.GetField(n, Statics)?.FieldType == t || t.GetProperty(n, Statics)?.PropertyType == t));
    }

    public static string Run(string commandLine)
    {
        string[] words = commandLine.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        if (words[0].Length == 0 || words[0][0] == '#') return "";
        switch (words[0])
        {
            case "frames": Frames(int.Parse(rest)); return "";
            case "call": return Call(rest);
            case "click":
                GameObject target = At(rest);
                UIButton button = target == null ? null : target.GetComponent<UIButton>();
                if (button == null) return "no button at " + rest;
                Engine.Call(button, typeof(UIButton).GetMethod("OnClick"), null);
                return "";
            case "type":
                int colon = rest.IndexOf(':');
                GameObject field = colon < 0 ? null : At(rest.Substring(0, colon));
                UIInput input = field == null ? null : field.GetComponent<UIInput>();
                if (input == null) return "no input at " + rest;
                input.value = rest.Substring(colon + 1).Trim();
                return "";
            case "key":
                Input.FeedKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                Frames(1);
                return "";
            case "swipe": return Swipe(rest);
            case "labels":
                StringBuilder screen = new StringBuilder();
                foreach ((string path, GameObject go) in Shown())
                    if (go.GetComponent<UILabel>() is UILabel label && label.enabled) screen.Append(path).Append(": ").Append(label.text.Replace("\n", "\\n")).Append('\n');
                return screen.ToString().TrimEnd('\n');
            case "quit": Engine.QuitRequested = true; return "";
        }
        return "unknown command: " + commandLine;
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
    }

    static string Call(string line)
    {
        int colon = line.IndexOf(':');
        GameObject at = colon < 0 ? null : At(line.Substring(0, colon));
        if (colon >= 0 && at == null) return "nothing shown at " + line.Substring(0, colon);
        string[] words = line.Substring(colon + 1).Trim().Split(' ', 2);
        int dot = words[0].LastIndexOf('.');
        Type type = dot < 0 ? null : Engine.FindType(words[0].Substring(0, dot));
        Component live = type == null ? null : at != null ? at.GetComponent(type) : UnityEngine.Object.FindObjectOfType(type) as Component;
        if (live == null) return "no live component for " + words[0];
        int arity = words.Length - 1;
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == words[0].Substring(dot + 1) && m.GetParameters().Length == arity);
        if (method == null) return "no method " + words[0] + " with " + arity + " parameter(s)";
        if (!IsButton(live.GetType(), method)) return words[0] + " is no button: no prefab wires it";
        if (live is Behaviour behaviour && !behaviour.enabled) return words[0] + " is not shown: its component is disabled";
        object[] args = arity == 0 ? null : new[] { ToParameter(words[1].Trim(), method.GetParameters()[0].ParameterType) };
        Engine.Call(live, method, args);
        return "";
    }

    // The buttons that the prefabs and the scene wire to a handler, as "Class.Method" (Buttons.txt).
    static HashSet<string> s_Buttons;

    static bool IsButton(Type type, MethodInfo m)
    {
        if (s_Buttons == null)
            using (StreamReader list = new StreamReader(typeof(GameHost).Assembly.GetManifestResourceStream("Buttons.txt")))
                s_Buttons = new HashSet<string>(list.ReadToEnd().Split('\n').Where(line => line.Contains(':') && !line.StartsWith("#"))
                    .SelectMany(line => line.Split(':')[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(method => line.Split(':')[0] + "." + method)));
        for (Type t = type; t != null; t = t.BaseType)
            if (s_Buttons.Contains(t.Name + "." + m.Name)) return true;
        return false;
    }

    static object ToParameter(string arg, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, arg, true);
        if (type == typeof(GameObject)) return GameObject.Find(arg);
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static string Swipe(string direction)
    {
        if (!s_Swipes.TryGetValue(direction, out Vector2 d)) return "unknown swipe: " + direction;
        d *= Screen.height / 3f;
        Vector2 p = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.FeedTouches(new Touch { phase = TouchPhase.Began, position = p });
        Input.FeedTouches(new Touch { phase = TouchPhase.Moved, position = p + d / 2f });
        Input.FeedTouches(new Touch { phase = TouchPhase.Ended, position = p + d });
        Frames(3);
        return "";
    }

    // The objects shown (active in the hierarchy) from the roots of the scene, with their paths, in the scene's order.
    static IEnumerable<(string, GameObject)> Shown() { return s_Scene.Where(root => root != null).SelectMany(root => Shown(root.transform, root.name)); }

    static IEnumerable<(string, GameObject)> Shown(Transform t, string path)
    {
        if (!t.gameObject.activeSelf) return Enumerable.Empty<(string, GameObject)>();
        return new[] { (path, t.gameObject) }.Concat(t.Cast<Transform>().ToArray().SelectMany(child => Shown(child, path + "/" + child.name)));
    }

    // The object shown at that path; "path#n", the nth of them.
    static GameObject At(string path)
    {
        int hash = path.LastIndexOf('#');
        int n = hash < 0 ? 1 : int.Parse(path.Substring(hash + 1));
        string at = (hash < 0 ? path : path.Substring(0, hash)).Trim();
        return Shown().Where(s => s.Item1 == at).Select(s => s.Item2).Skip(n - 1).FirstOrDefault();
    }
}
