// Stand-in for UnityEngine.Debug, Application, Screen, SleepTimeout, SystemInfo, RuntimePlatform,
// NetworkReachability, the serialization attributes and the namespace UnityEngine.SceneManagement (engine).
// The game runs as on an Android phone; the log goes to standard output.
using System;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        /// <summary>An exception thrown through reflection (a message, a button, a delegate) is logged as the
        /// one the script threw, as Unity logs it.</summary>
        public static void LogException(Exception exception)
        {
            while (exception is TargetInvocationException && exception.InnerException != null) exception = exception.InnerException;
            Console.WriteLine("[Exception] " + exception);
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>Reachable over the local network when GAME_SERVER is set or the machine has a network up.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                bool up = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")) || NetworkInterface.GetIsNetworkAvailable();
                return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        /// <summary>No scene file is loaded here: the level's time starts.</summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("Application.LoadLevel: " + name);
            Time.LevelLoaded();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        static string s_Id;

        /// <summary>A fixed id for this machine (a hash of its name).</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                    s_Id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_Id;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>AddComponent adds the named component first when the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type;
        public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
    }
}

// SweepLightManager.cs imports UnityEngine.SceneManagement but takes nothing from it. A namespace exists for
// C# only while it holds a type (an internal one is enough for another assembly's `using`), so it holds this
// empty one.
namespace UnityEngine.SceneManagement
{
    internal static class NamespacePlaceholder { }
}
