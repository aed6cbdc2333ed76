// Stand-in for Unity's Android bridge (not Unity, no device): it records the calls it is given and
// models the few Android classes that the share uses; startActivity prints the intent handed to it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly List<string> calls = new List<string>();
        internal readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        internal string action, type;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        /// <summary>
        /// Unity calls the Java method; this stub only records the call, acts on four method names,
        /// and returns this object when it fits ReturnType, else default.
        /// </summary>
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            switch (methodName)
            {
                case "setAction": action = (string)args[0]; break;
                case "setType": type = (string)args[0]; break;
                case "putExtra": extras[(string)args[0]] = args[1]; break;
                case "startActivity": Console.WriteLine("[android] startActivity " + Describe((AndroidJavaObject)args[0])); break;
            }
            return this is ReturnType self ? self : default;
        }

        static string Describe(AndroidJavaObject intent) =>
            "{action " + intent.action + (intent.type == null ? "" : ", type " + intent.type) +
            string.Concat(intent.extras.Select(e => ", " + e.Key + " = " + (e.Value is AndroidJavaObject o ? Describe(o) : "\"" + e.Value + "\""))) + "}";

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>
        /// Unity reads the Java static field; here four names give fixed values and any other name
        /// gives null.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            calls.Add("GetStatic " + fieldName);
            object value = fieldName switch
            {
                "ACTION_SEND" => "android.intent.action.SEND",
                "EXTRA_SUBJECT" => "android.intent.extra.SUBJECT",
                "EXTRA_TEXT" => "android.intent.extra.TEXT",
                "currentActivity" => new AndroidJavaObject("android.app.Activity"),
                _ => null,
            };
            return (FieldType)value;
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName != "createChooser")
                return default;
            var chooser = new AndroidJavaObject("android.content.Intent");
            chooser.Call<AndroidJavaObject>("setAction", "android.intent.action.CHOOSER");
            chooser.Call<AndroidJavaObject>("putExtra", "android.intent.extra.INTENT", args[0]);
            chooser.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TITLE", args[1]);
            return (ReturnType)(object)chooser;
        }
    }
}
