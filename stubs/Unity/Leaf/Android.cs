// Stand-in for the native Android host (AndroidJavaClass/AndroidJavaObject): calls are written as lines, answers come from AndroidHost.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    // What the native app answers to the scripts' Call<T> (the Driver sets these).
    public static class AndroidHost
    {
        public static Dictionary<string, string> Answers = Defaults();

        internal static Dictionary<string, string> Defaults()
        {
            return new Dictionary<string, string> { { "NIsLogIn", "0" }, { "NGetLonLat", "116.397,39.909" }, { "GetParameter", "" } };
        }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { Write(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Write(methodName, args);
            string answer;
            if (!AndroidHost.Answers.TryGetValue(methodName, out answer) || answer == null) return default(T);
            return (T)Convert.ChangeType(answer, typeof(T), CultureInfo.InvariantCulture);
        }

        static void Write(string methodName, object[] args)
        {
            string line = "native: " + methodName;
            if (args != null && args.Length > 0) line += " " + string.Join(" ", args);
            Engine.Write(line);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        // UnityPlayer.currentActivity is the native app's activity; other fields are not there.
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject();
            return default(T);
        }
    }
}
