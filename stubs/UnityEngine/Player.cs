// Stand-in for the Unity player's services, and for the app's Java plugin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine;

public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

public static class Application
{
    static string s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Launcher");

    public static int targetFrameRate { get; set; }
    /// <summary>
    /// Android unless it is set, unlike Unity, where platform is read-only and reports the actual
    /// runtime.
    /// </summary>
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
    public static bool isEditor { get; set; }
    public static string dataPath => Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
    public static string streamingAssetsPath => dataPath + "/StreamingAssets";

    public static string persistentDataPath
    {
        get => Directory.CreateDirectory(s_PersistentDataPath).FullName;
        set => s_PersistentDataPath = value;
    }
}

public static class Screen
{
    /// <summary>
    /// A fixed 960x640 here; Unity reports the real screen.
    /// </summary>
    public static int width { get; set; } = 960;
    public static int height { get; set; } = 640;
}

public static class Time
{
    /// <summary>
    /// Derived from targetFrameRate, 30 by default, not measured; Unity gives the real time of the
    /// last frame.
    /// </summary>
    public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
    public static float time { get; internal set; }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Held in memory only and lost when the process ends; Unity keeps them between sessions.
    /// </summary>
    static readonly Dictionary<string, string> s_Values = new();

    public static bool HasKey(string key) => s_Values.ContainsKey(key);
    public static string GetString(string key) => s_Values.GetValueOrDefault(key, "");
    public static void SetString(string key, string value) => s_Values[key] = value;
}

public record struct Vector2(float x, float y);
public record struct Vector3(float x, float y, float z);

public static class Mathf
{
    public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
}

public class Material
{
    public Vector2 mainTextureScale { get; set; }
}

public class Renderer : Component
{
    public Material material { get; set; } = new();
}

public sealed class AudioListener : Behaviour { }

// http(s) through HttpClient; any other URL, with or without file://, is read from disk.
public sealed class WWW
{
    static readonly HttpClient s_Client = new();
    volatile bool m_Done;

    public WWW(string url, byte[] postData = null)
    {
        if (url.StartsWith("http")) { Task.Run(() => Fetch(url, postData)); return; }
        try { bytes = File.ReadAllBytes(url.StartsWith("file://") ? url[7..] : url); }
        catch (Exception e) { error = e.Message; }
        m_Done = true;
    }

    public bool isDone => m_Done;
    public string error { get; private set; }
    public byte[] bytes { get; private set; }
    public int bytesDownloaded => m_Done ? bytes?.Length ?? 0 : 0;
    /// <summary>
    /// Jumps from 0 to 1; Unity's WWW reports progress in between.
    /// </summary>
    public float progress => m_Done ? 1 : 0;

    async Task Fetch(string url, byte[] postData)
    {
        try
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = postData == null ? null : new ByteArrayContent(postData) };
            using var response = await s_Client.SendAsync(request);
            bytes = await response.Content.ReadAsByteArrayAsync();
            if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
        }
        catch (Exception e) { error = e.Message; }
        m_Done = true;
    }
}

// The app's Java plugin class: logs each call, and answers the version and package of the stand-in app.
public sealed class AndroidJavaClass(string className) : IDisposable
{
    public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);

    public T CallStatic<T>(string methodName, params object[] args)
    {
        Debug.Log($"{className}.{methodName}({string.Join(", ", args)})");
        object result = methodName == "GetVersionName" ? "1.0" : methodName == "GetPackageName" ? "com.example.launcher" : null;
        return result is T value ? value : default;
    }

    public void Dispose() { }
}
