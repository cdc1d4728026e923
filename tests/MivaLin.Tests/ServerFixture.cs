using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Android.App;
using Xunit;

// The app is one process-wide state (the Android host, the IoC container): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MivaLin.Tests
{
    // The backend replacement (stubs/Server, built with the tests once) as a child process on a free loopback port.
    // A test class takes it through IClassFixture<ServerFixture>; a derived fixture may pass its own data file and a broker port.
    public class ServerFixture : IDisposable
    {
        public string Url { get; }
        readonly Process process;
        string dataDir;

        public ServerFixture() : this(null) { }
        protected ServerFixture(string dataFile, int rabbitPort = 0)
        {
            var dll = typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDll").Value;
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
            Url = "http://127.0.0.1:" + port;
            var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var a in new[] { dll, "--urls", Url, "--rabbit-port", rabbitPort.ToString() }) psi.ArgumentList.Add(a);
            if (dataFile != null) { psi.ArgumentList.Add("--data"); psi.ArgumentList.Add(dataFile); }
            process = Process.Start(psi);
            process.OutputDataReceived += (s, e) => { }; process.BeginOutputReadLine();
            process.ErrorDataReceived += (s, e) => { }; process.BeginErrorReadLine();
            using var http = new HttpClient();
            for (var end = DateTime.Now.AddSeconds(30); ; Thread.Sleep(200))
            {
                try { http.GetAsync(Url).Wait(); return; }
                catch (AggregateException) when (DateTime.Now < end && !process.HasExited) { }
            }
        }

        // Starts the app as the host does (MainApplication, then the launcher activity) on a fresh data folder and points
        // it at this server through the Settings screen. The first sign-in (to the address the app is built with, which
        // this machine can't reach) ends in the offline popup; cancel it, then quick taps on the splash image open Settings.
        public void StartApp()
        {
            Environment.SetEnvironmentVariable("MIVALIN_DATA_DIR", dataDir = Path.Combine(Path.GetTempPath(), "mivalin-test-" + Guid.NewGuid().ToString("N")));
            // A start is a new process: the app's one static cache of a resolved service starts empty (other tests fake it).
            typeof(Shared.LanguageUtils).GetField("nativeLanguageUtil", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // So does the broker connection (one per process): the old device's queue is closed.
            var pubSub = typeof(Shared.PubSubConnector).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            (pubSub.GetValue(null) as Shared.PubSubConnector)?.disconnect();
            pubSub.SetValue(null, null);
            AndroidHost.Start(typeof(com.mivalin.android.core.SplashScreenView).Assembly);
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.Find("Cancel") != null), AndroidHost.Dump());
            AndroidHost.Tap("Cancel");
            AndroidHost.Tap("splashImageView", 9);
            AndroidHost.Tap("Production");
            AndroidHost.Tap("Local");
            AndroidHost.Type("serverIpEditText", Url);
            AndroidHost.Tap("saveButton");
        }

        public void Dispose()
        {
            try { process.Kill(true); } catch (InvalidOperationException) { }
            process.Dispose();
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }
}
