// Stand-in for UnityEngine.AndroidJavaClass and AndroidJavaObject (engine): the Java side of the game's phone
// plug-in (the activity's "Init", "Billing", ... methods). "Init"(object, method) names where the plug-in
// answers; "Billing"(pay code) answers UNPAID: the next frame, that object's method gets
// "FAILED;1;<pay code>", as UnitySendMessage would deliver it. Only a test may set AnswerPaid to get
// "SUCCESS;0;<pay code>" instead; nothing in the engine or the host sets it. "QPayLogin"(object, method) logs
// this phone's user in: the next frame that method gets "1;true;<SystemInfo.deviceUniqueIdentifier>;Player". A
// "Share..." call shares: the next frame FinishPanel's OnSharedCallback gets "SUCCESS". The phone's channel is
// "QPay" and its version "1.6" (GetChannelID, GetVersionName). Every other call does nothing and returns the
// type's default.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>For tests only: the billing plug-in answers paid.</summary>
        public static bool AnswerPaid;

        static string s_Receiver, s_ReceiverMethod;

        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        internal static void Reset()
        {
            AnswerPaid = false;
            s_Receiver = s_ReceiverMethod = null;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "Init")
            {
                s_Receiver = (string)args[0];
                s_ReceiverMethod = (string)args[1];
            }
            else if (methodName == "Billing" && s_Receiver != null)
            {
                Engine.SendMessageNextFrame(s_Receiver, s_ReceiverMethod, (AnswerPaid ? "SUCCESS;0;" : "FAILED;1;") + args[0]);
            }
            else if (methodName == "QPayLogin")
            {
                Engine.SendMessageNextFrame((string)args[0], (string)args[1], "1;true;" + SystemInfo.deviceUniqueIdentifier + ";Player");
            }
            else if (methodName.StartsWith("Share"))
            {
                Engine.SendMessageNextFrame("FinishPanel", "OnSharedCallback", "SUCCESS");
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "GetChannelID") return (T)(object)"QPay";
            if (methodName == "GetVersionName") return (T)(object)"1.6";
            return default(T);
        }

        /// <summary>An object field (UnityPlayer.currentActivity) is another stand-in object; others are defaults.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
