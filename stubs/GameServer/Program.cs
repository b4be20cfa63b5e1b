// Stand-in for the game's server: runs it on its own, `GameServer [port]` (default 8080, the settings' port).
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            using (var server = new StandInServer())
            {
                port = server.Start(port);
                Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/ (Ctrl+C or SIGTERM stops it)");
                var stop = new ManualResetEvent(false);
                Action<PosixSignalContext> onSignal = context => { context.Cancel = true; stop.Set(); };
                using (PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal))
                using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal))
                {
                    stop.WaitOne();
                }
            }
            return 0;
        }
    }
}
