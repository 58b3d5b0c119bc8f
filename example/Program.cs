// The host's part: the scene's Launch object, then the player's frames.
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        GameObject launch = new GameObject("Launch");
        launch.AddComponent<AudioListener>();
        launch.AddComponent<Launch>();
        PlayerLoop.Run(args.Length > 0 ? float.Parse(args[0]) : 10);
    }
}
