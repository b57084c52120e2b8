// Runs the game server stand-in on 127.0.0.1:PORT until the process is stopped (Ctrl+C).
using System;
using System.IO;
using System.Threading;

internal static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 8000;
        GameServer.Start(port, Path.Combine(AppContext.BaseDirectory, "data"));
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/ (Ctrl+C stops it)");
        Thread.Sleep(Timeout.Infinite);
    }
}
