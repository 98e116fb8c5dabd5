using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The connection to the game server: sends messages and queues what arrives (a reader thread);
/// the start component hands the queue to MessageLogic on the main thread.
/// </summary>
public static class MessageManage
{
    /// <summary>Every message sent, also when no connection is open (tests and tools watch it).</summary>
    public static Action<MessageDate> OnSend;

    private static TcpClient client;
    private static NetworkStream stream;
    private static readonly object sendLock = new object();
    private static ConcurrentQueue<MessageDate> queue = new ConcurrentQueue<MessageDate>();

    public static void InitMessageHead(MessageDate msg, byte cmd, byte scmd)
    {
        msg.MessageCmd = cmd;
        msg.MessageSCmd = scmd;
    }

    /// <summary>Opens the connection (closing any earlier one) and starts reading from it.</summary>
    public static void Connect(string host, int port)
    {
        Close();
        TcpClient c = new TcpClient();
        c.NoDelay = true;
        c.Connect(host, port);
        client = c;
        stream = c.GetStream();
        ConcurrentQueue<MessageDate> q = new ConcurrentQueue<MessageDate>();
        queue = q;
        NetworkStream s = stream;
        Thread reader = new Thread(() => ReadLoop(s, q));
        reader.IsBackground = true;
        reader.Start();
    }

    private static void ReadLoop(NetworkStream s, ConcurrentQueue<MessageDate> q)
    {
        try
        {
            MessageDate msg;
            while ((msg = MessageDate.ReadFrom(s)) != null)
            {
                q.Enqueue(msg);
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    public static void Close()
    {
        lock (sendLock)
        {
            if (client != null)
            {
                client.Close();
            }
            client = null;
            stream = null;
        }
    }

    public static bool TryGetMessage(out MessageDate msg)
    {
        return queue.TryDequeue(out msg);
    }

    public static void SendMessage(MessageDate msg)
    {
        if (OnSend != null)
        {
            OnSend(msg);
        }
        byte[] bytes = msg.ToBytes();
        lock (sendLock)
        {
            if (stream == null)
            {
                return;
            }
            try
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            catch (IOException e)
            {
                Debug.Log("send " + msg.MessageCmd + "_" + msg.MessageSCmd + " failed: " + e.Message);
            }
        }
    }
}
