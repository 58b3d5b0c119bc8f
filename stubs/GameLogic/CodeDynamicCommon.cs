// Stand-in for the game logic assembly that the game server hands out: the game itself is not here.
using UnityEngine;

public static class CodeDynamicCommon
{
    public static void StartGame()
    {
        Debug.Log("CodeDynamicCommon.StartGame: the game started");
    }
}
