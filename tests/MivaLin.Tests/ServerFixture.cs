using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace MivaLin.Tests
{
    // The backend replacement (stubs/Server, built with the tests once) as a child process on a free loopback port.
    // A test class takes it through IClassFixture<ServerFixture>; a derived fixture may pass its own data file.
    public class ServerFixture : IDisposable
    {
        public string Url { get; }
        readonly Process process;

        public ServerFixture() : this(null) { }
        protected ServerFixture(string dataFile)
        {
            var dll = typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDll").Value;
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
            Url = "http://127.0.0.1:" + port;
            var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var a in new[] { dll, "--urls", Url, "--rabbit-port", "0" }) psi.ArgumentList.Add(a);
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

        public void Dispose() { try { process.Kill(true); } catch (InvalidOperationException) { } process.Dispose(); }
    }
}
