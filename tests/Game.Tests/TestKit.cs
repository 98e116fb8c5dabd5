using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine and the game's events are static: test classes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every job test starts here: a fresh engine, an in-process stand-in server (a seed, a fresh copy of
// data.json) on a free loopback port, and the Host (test mode: frames step without sleeping) with the
// hall loaded and the player logged in.
public class TestKit : IDisposable
{
    public readonly Host Host;
    public readonly StandInServer Server;
    readonly string dir;
    int sent, handled, arrived;

    // edit: changes the data file's text before the server reads it (null = as shipped); repliesFirst: the
    // first frame's Updates run only once the login's replies wait in the queue
    public TestKit(int seed = 1, Func<string, string> edit = null, bool repliesFirst = false)
    {
        EngineLoop.Reset();
        ClearEvents();
        MessageManage.Close();
        MessageManage.OnSend = m => Interlocked.Increment(ref sent);
        MessageLogic.ResetScenes();
        MessageLogic.event_MessageArrivaled += m => arrived++;
        Desk.Players = Desk.NewPlayers();
        Desk.InDesk = false;
        MessageLogic.IsInGameing = false;
        Room.currRoomInfo = new CurrRoomInfo();
        dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string data = Path.Combine(dir, "data.json");
        string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"));
        File.WriteAllText(data, edit == null ? text : edit(text));
        Server = new StandInServer(0, seed, data);
        Server.Received = (s, m) => Interlocked.Increment(ref handled);
        Server.Start();
        Host = new Host(true);
        Host.Start("127.0.0.1", Server.Port);
        if (repliesFirst)
        {
            new GameObject("repliesFirst").AddComponent<RepliesFirst>();
        }
        Assert.True(Until(() => Desk.Players[0].Uid != 0), "no login");
        Sync();
    }

    // Drops every handler of the game's static events (scripts of an earlier test subscribed there).
    static void ClearEvents()
    {
        foreach (Type t in typeof(MessageLogic).Assembly.GetTypes())
        {
            foreach (EventInfo e in t.GetEvents(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
            {
                FieldInfo f = t.GetField(e.Name, BindingFlags.NonPublic | BindingFlags.Static);
                if (f != null && !t.ContainsGenericParameters)
                {
                    f.SetValue(null, null);
                }
            }
        }
    }

    // Runs the commands (one a line) through the host, each followed by Sync; returns what they print.
    public string Run(string commands)
    {
        StringBuilder sb = new StringBuilder();
        foreach (string line in commands.Split('\n'))
        {
            string output = Host.Execute(line);
            Sync();
            if (output.Length > 0)
            {
                sb.Append(output).Append('\n');
            }
        }
        return sb.ToString().TrimEnd('\n');
    }

    // Steps game time without sleeping (the server's real-time timers do not advance with it).
    public void Step(float seconds)
    {
        EngineLoop.Run(seconds);
    }

    // Steps frames (one per millisecond of real time) until cond holds; false after timeout seconds.
    public bool Until(Func<bool> cond, float timeout = 5)
    {
        DateTime end = DateTime.Now.AddSeconds(timeout);
        while (!cond())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            Thread.Sleep(1);
            EngineLoop.Step();
        }
        return true;
    }

    // Waits until the server has handled every request sent and its replies (and what they caused)
    // have been handed to the game: frames step until the server is idle, the client has read every
    // byte and queued message, and two frames pass with nothing arriving.
    public void Sync()
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        for (int quiet = 0; quiet < 2 && DateTime.Now < end;)
        {
            if (Volatile.Read(ref handled) < Volatile.Read(ref sent) || Unread())
            {
                quiet = 0;
                Thread.Sleep(1);
                continue;
            }
            lock (Server.Lock)
            {
            }
            if (Unread())
            {
                continue;
            }
            int before = arrived;
            bool queued = Queued();
            EngineLoop.Step();
            quiet = arrived == before && !queued ? quiet + 1 : 0;
        }
    }

    static readonly FieldInfo clientField = typeof(MessageManage).GetField("client", BindingFlags.NonPublic | BindingFlags.Static);
    static readonly FieldInfo queueField = typeof(MessageManage).GetField("queue", BindingFlags.NonPublic | BindingFlags.Static);

    // Bytes the client's reader has not read yet (MessageManage's private connection; false without it).
    static bool Unread()
    {
        try
        {
            TcpClient c = clientField == null ? null : (TcpClient)clientField.GetValue(null);
            return c != null && c.Client != null && c.Available > 0;
        }
        catch (ObjectDisposedException)
        {
            return false;
        }
    }

    // Messages queued for the game but not taken yet (a scene load holds them a frame).
    static bool Queued()
    {
        System.Collections.ICollection q = queueField == null ? null : queueField.GetValue(null) as System.Collections.ICollection;
        return q != null && q.Count > 0;
    }

    // Starts after GameStart (which connects) and waits until the server's last login reply, the sound
    // settings (1_3), is queued.
    class RepliesFirst : MonoBehaviour
    {
        void Start()
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < end && !((IEnumerable<MessageDate>)queueField.GetValue(null)).Any(m => m.MessageCmd == 1 && m.MessageSCmd == 3))
            {
                Thread.Sleep(1);
            }
        }
    }

    public GameObject Find(string path)
    {
        return EngineLoop.Find(path);
    }

    // Hands a server message straight to MessageLogic (no server timer waited on), then runs a frame.
    public void Feed(byte cmd, byte scmd, Action<MessageDate> write)
    {
        MessageDate m = new MessageDate(cmd, scmd);
        if (write != null)
        {
            write(m);
        }
        m.ResetRead();
        MessageLogic.getInstance().OnMessage(m);
        EngineLoop.Step();
    }

    public void Dispose()
    {
        MessageManage.Close();
        Server.Stop();
        MessageManage.OnSend = null;
        EngineLoop.Reset();
        try
        {
            Directory.Delete(dir, true);
        }
        catch (IOException)
        {
        }
    }
}
