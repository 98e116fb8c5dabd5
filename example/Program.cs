using System;
using System.Globalization;

// The host program: dotnet run --project example -- [host] [port]
// Loads the hall against the server, then reads one command a line from standard input and prints
// what each prints; end of input quits. Frames run inside the commands (see Host).
public static class Program
{
    public static int Main(string[] args)
    {
        string host = args.Length > 0 ? args[0] : GameConfig.ServerHost;
        int port = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : GameConfig.ServerPort;
        Host h = new Host();
        h.Start(host, port);
        h.Frames(h.SettleSeconds);
        string line;
        while (!h.Quit && (line = Console.ReadLine()) != null)
        {
            string output = h.Execute(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
        return 0;
    }
}
