// Stand-in for the game server: the console entry. Usage: GameServer [tcpPort] [httpPort].
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int tcpPort = args.Length > 0 ? int.Parse(args[0]) : 9001;
            int httpPort = args.Length > 1 ? int.Parse(args[1]) : 9080;
            StandInServer server = new StandInServer(tcpPort, httpPort);
            server.Start();
            Console.WriteLine("game server stand-in: tcp 127.0.0.1:" + server.TcpPort + ", server list http://127.0.0.1:" + server.HttpPort + "/servers.json");
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
