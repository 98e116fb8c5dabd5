// Stands in for the game server's executable: `GameServer [port] [seed] [dataPath]` serves the
// player of data.json on 127.0.0.1 until Ctrl+C or SIGTERM.
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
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
        try
        {
            server.Start();
        }
        catch (SocketException e)
        {
            Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + e.Message);
            return 1;
        }
        Console.WriteLine("stand-in game server on 127.0.0.1:" + server.Port + " (seed " + seed + ", data " + data + ")");
        ManualResetEvent quit = new ManualResetEvent(false);
        // Ctrl+C and a plain kill both stop it cleanly
        using (PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; quit.Set(); }))
        using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; quit.Set(); }))
        {
            quit.WaitOne();
        }
        server.Stop();
        Console.WriteLine("stopped");
        return 0;
    }
}
