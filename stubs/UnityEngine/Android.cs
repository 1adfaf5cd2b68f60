// Stand-in for the Unity engine's Java bridge (it can't run here): every call goes to the host's handler.
using System;
using System.Globalization;

namespace UnityEngine;

public class AndroidJavaObject
{
    // Host hook (not Unity API): method name, arguments -> the app's answer. Unset, calls do nothing.
    public static Func<string, object[], object> CallHandler;

    private readonly string m_className;

    public AndroidJavaObject(string className, params object[] args)
    {
        m_className = className;
    }

    public void Call(string methodName, params object[] args)
    {
        CallHandler?.Invoke(methodName, args);
    }

    public T Call<T>(string methodName, params object[] args)
    {
        return Answer<T>(CallHandler?.Invoke(methodName, args));
    }

    // A Java object field (the current activity) is a new proxy; any other field is asked of the handler.
    public T GetStatic<T>(string fieldName)
    {
        if (typeof(T) == typeof(AndroidJavaObject))
        {
            return (T)(object)new AndroidJavaObject(fieldName);
        }
        return Call<T>(fieldName);
    }

    // The host may answer in text: "2" for an int, "true" for a bool.
    private static T Answer<T>(object answer)
    {
        if (answer == null)
        {
            return default;
        }
        if (answer is string s && (typeof(T).IsPrimitive || typeof(T) == typeof(string)))
        {
            return (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
        }
        return (T)answer;
    }

    public override string ToString() => m_className;
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base(className)
    {
    }
}
