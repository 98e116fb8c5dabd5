// Stands in for the game server's executable: `GameServer [port] [seed] [dataPath]` serves the
// player of data.json on 127.0.0.1 until Ctrl+C.
using System;
using System.IO;
using System.Threading;

internal static class Program
{
    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : GameConfig.DefaultPort;
        int seed = args.Length > 1 ? int.Parse(args[1]) : 1;
        string data = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "data.json");
        StandInServer server = new StandInServer(port, seed, data);
        server.Log = Console.WriteLine;
        server.Start();
        Console.WriteLine("stand-in game server on 127.0.0.1:" + server.Port + " (seed " + seed + ", data " + data + ")");
        ManualResetEvent quit = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
        quit.WaitOne();
        server.Stop();
        return 0;
    }
}
