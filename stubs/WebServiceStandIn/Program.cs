// Stands in for the vendor's licence web service: runs StandInServer from the command line.
using System;
using System.IO;
using System.Threading;

namespace WebServiceStandIn
{
    /// <summary>Starts the web service stand-in and runs until killed.</summary>
    public static class Program
    {
        /// <summary>Arguments: --port N (default 8731), --data DIR (default: data beside the newest-version file), --newest-version FILE.</summary>
        public static void Main(string[] args)
        {
            int port = 8731;
            string data = null;
            string newest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../newest-version.txt");
            if (!File.Exists(newest))
                newest = "stubs/WebServiceStandIn/newest-version.txt";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--newest-version": newest = args[i + 1]; break;
                }
            }
            newest = Path.GetFullPath(newest);
            data = Path.GetFullPath(data ?? Path.Combine(Path.GetDirectoryName(newest), "data"));
            var server = new StandInServer(port, data, newest);
            server.Start();
            Console.WriteLine("Web service stand-in listening on http://127.0.0.1:" + server.Port + "/ (data: " + data + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
