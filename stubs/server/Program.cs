// Stand-in for the game's server (not the real one): runs it until killed.
using System;
using System.Threading;

namespace stub_server
{
    public static class Program
    {
        // dotnet run --project stubs/server -- [--http PORT] [--socket PORT] [--data DIR]
        public static void Main(string[] args)
        {
            int httpPort = 8080, socketPort = 8081;
            string dataFolder = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--http": httpPort = int.Parse(args[i + 1]); break;
                    case "--socket": socketPort = int.Parse(args[i + 1]); break;
                    case "--data": dataFolder = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return;
                }
            }
            var server = new game_server(dataFolder);
            server.Start(httpPort, socketPort);
            Console.WriteLine("game server stand-in: http " + server.HttpPort + " (" + server.BaseUrl + "), socket " + server.SocketPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
