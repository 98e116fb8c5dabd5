using System;
using UnityEngine;

/// <summary>
/// The game's entry point (in the hall scene): connects to the server named by GameConfig and
/// hands each queued message to MessageLogic on the main thread.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // the betting table is this game's own scene: it stands behind the hall from the start
        // (its tutorial answers the login, and the hall's game switch asks bdx_GameRun.Self)
        MessageLogic.getInstance().LoadGame1();
        try
        {
            MessageManage.Connect(GameConfig.ServerHost, GameConfig.ServerPort);
        }
        catch (Exception e)
        {
            Debug.LogError("no server at " + GameConfig.ServerHost + ":" + GameConfig.ServerPort + ": " + e.Message);
        }
    }

    void Update()
    {
        // messages wait while a game scene loaded in this frame (by a message, or by Start) has not started
        MessageDate msg;
        while (Time.frameCount > MessageLogic.HoldFrame && MessageManage.TryGetMessage(out msg))
        {
            MessageLogic.getInstance().OnMessage(msg);
        }
    }
}
