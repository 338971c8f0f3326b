// Starts the gateway and cloud server stand-ins on 127.0.0.1, on the ports the host's settings
// (HostSettings.json) point the assistant at. Data from $STUB_DATA, else data/ beside the program.
using System;
using System.Configuration;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GALDALIA.StandInServers
{
    public static class Program
    {
        public static void Main()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string dataDir = Environment.GetEnvironmentVariable("STUB_DATA");
            if (string.IsNullOrEmpty(dataDir)) dataDir = Path.Combine(baseDir, "data");
            JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(baseDir, "HostSettings.json")));
            var gateway = new Gateway(new Uri((string)settings["BaseUrl"]).Port, dataDir, ConfigurationManager.AppSettings["appId"], ConfigurationManager.AppSettings["appSecret"]);
            var cloud = new CloudServer((int)settings["SocketPort"], int.Parse(ConfigurationManager.AppSettings["CloudControlPort"]));
            gateway.Start();
            cloud.Start();
            Console.WriteLine("gateway on " + settings["BaseUrl"] + ", cloud server on port " + settings["SocketPort"] + ", data in " + dataDir);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
