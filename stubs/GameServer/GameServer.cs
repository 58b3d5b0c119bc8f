// Stand-in for the game's address and logic server: answers the address and version requests and
// serves the game logic assembly.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public static class GameServer
{
    public static void Main(string[] args)
    {
        string prefix = $"http://127.0.0.1:{(args.Length > 0 ? args[0] : "8090")}/";
        Start(prefix, AppContext.BaseDirectory + "GameLogic.dll");
        Console.WriteLine("Game server on " + prefix);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(string prefix, string assemblyFile)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try { Answer(listener.GetContext(), prefix, File.ReadAllBytes(assemblyFile)); }
                catch (HttpListenerException) { }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string prefix, byte[] assembly)
    {
        string path = context.Request.Url.AbsolutePath;
        Console.WriteLine(context.Request.HttpMethod + " " + path);
        string json = path == "/address" ? $"{{\"LogicAddress\":\"{prefix}logic\",\"ResourceAddress\":\"{prefix}resource\"}}"
            : path == "/logic" ? $"{{\"UseDynamicAssembly\":true,\"FileName\":\"GameLogic.dll\",\"AssemblyName\":\"GameLogic\",\"Version\":\"{Convert.ToHexStringLower(MD5.HashData(assembly))}\",\"ProgramAddress\":\"{prefix}GameLogic.dll\"}}"
            : null;
        byte[] body = json != null ? Encoding.UTF8.GetBytes(WebUtility.UrlEncode(json)) : path == "/GameLogic.dll" ? assembly : null;
        context.Response.StatusCode = body == null ? 404 : 200;
        context.Response.OutputStream.Write(body ?? []);
        context.Response.Close();
    }
}
