// Stands in for the casino game server process: GameServer [settings file] [client port] [krdb port].
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string settings = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "GameServer.settings");
            Server server = new Server(settings, args.Length > 1 ? int.Parse(args[1]) : 0, args.Length > 2 ? int.Parse(args[2]) : 0);
            server.Start();
            Console.WriteLine("GameServer on 127.0.0.1: client port " + server.ClientPort + ", KRDB port " + server.KrdbPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
