/*
 * Calls a static method of a fixed Java class by name, with or without a typed result, only when
 * running on Android; on other platforms nothing is called.
 */
using UnityEngine;

/// <summary>
/// Only Android has the app's Java plugin.
/// </summary>
public static class Plugin
{
    private const string PLUGIN_CLASS = "com.example.launcher.Plugin";

    public static void CallFunction(string function, params object[] args)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        using (AndroidJavaClass plugin = new AndroidJavaClass(PLUGIN_CLASS))
        {
            plugin.CallStatic(function, args);
        }
    }

    public static T CallFunction<T>(string function, params object[] args)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            // On other platforms the caller gets default(T): null for strings, zero for numbers,
            // false for bools.
            return default(T);
        }

        using (AndroidJavaClass plugin = new AndroidJavaClass(PLUGIN_CLASS))
        {
            return plugin.CallStatic<T>(function, args);
        }
    }
}
