/*
 * Test harness: at module load it sends persistent data to a fresh temp folder and captures all
 * console output in Log. Boot clears Log, writes or deletes the override config, builds a Launch
 * object with an AudioListener, and steps frames until the listener is disabled or the count runs
 * out, then destroys the object.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    public static readonly StringWriter Log = new();

    [ModuleInitializer]
    internal static void Initialize()
    {
        Application.persistentDataPath = Path.GetTempPath() + Guid.NewGuid();
        Console.SetOut(Log);
        Console.SetError(Log);
    }

    // The malformed line must be skipped.
    public static string Config(int channel, bool skipLogic, string address) =>
        $" channel = {channel}\nmalformed\nskiplogic={skipLogic}\naddress={address}\ndefaultlanguage=en\nlanguages=en;zh";

    // From runtime.config when config is null; true when the game started.
    public static bool Boot(string config, int frames)
    {
        Log.GetStringBuilder().Clear();
        string file = Application.persistentDataPath + "/GameReplaceConfig.ini";
        if (config == null) File.Delete(file); else File.WriteAllText(file, config);
        var launch = new GameObject("Launch");
        var listener = launch.AddComponent<AudioListener>();
        launch.AddComponent<Launch>();
        Frames(frames, () => !listener.enabled);
        GameObject.Destroy(launch);
        return !listener.enabled;
    }

    public static void Frames(int count, Func<bool> done = null)
    {
        // The 5 ms sleep between frames gives background requests wall-clock time.
        for (int i = 0; i < count && done?.Invoke() != true; i++, System.Threading.Thread.Sleep(5)) PlayerLoop.Frame();
    }

    public static string Unanswered()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        // Port 0 yields a free port, which is released at once, so nothing answers there unless a
        // test starts a server on it.
        int port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return $"http://127.0.0.1:{port}/";
    }
}
