// Stand-in for Unity's Java bridge (AndroidJavaClass/AndroidJavaObject) and the phone side behind it: the only Java
// class here is com.unity3d.player.UnityPlayer, whose static field currentActivity stands in for the phone's activity.
// The activity's PayFor is a billing stand-in: it answers unpaid, by sending OnPayed with "0|<name>" to the Bmob
// object, as the phone side would.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A Java object reached through the bridge.
    /// </summary>
    public class AndroidJavaObject
    {
        public virtual void Call(string methodName, params object[] args)
        {
            throw new InvalidOperationException("No Java method " + methodName + " on " + GetType().Name);
        }
    }

    /// <summary>
    /// A Java class reached through the bridge; only com.unity3d.player.UnityPlayer exists here.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        private string className;

        public AndroidJavaClass(string className)
        {
            if (className != "com.unity3d.player.UnityPlayer")
                throw new InvalidOperationException("No Java class " + className);
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(T).IsAssignableFrom(typeof(PhoneActivity)))
                return (T)(object)PhoneActivity.Current;
            throw new InvalidOperationException("No static field " + fieldName + " of type " + typeof(T).Name + " on " + className);
        }
    }

    /// <summary>
    /// The phone's activity; its PayFor(bool, name, desc, price) is the billing stand-in.
    /// </summary>
    public class PhoneActivity : AndroidJavaObject
    {
        internal static readonly PhoneActivity Current = new PhoneActivity();

        public override void Call(string methodName, params object[] args)
        {
            if (methodName != "PayFor")
            {
                base.Call(methodName, args);
                return;
            }
            string name = args.Length > 1 ? Convert.ToString(args[1]) : string.Empty;
            string price = args.Length > 3 ? Convert.ToString(args[3], System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
            Debug.Log(string.Format("Phone >> PayFor {0} ({1}): not paid", name, price));
            GameObject receiver = GameObject.Find("Bmob");
            if (receiver != null)
                receiver.SendMessage("OnPayed", "0|" + name);
        }
    }
}
