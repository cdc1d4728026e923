using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using com.mivalin.android.core;
using RabbitMQ.Client;
using RabbitMQ.Client.Exceptions;
using Shared;
using Xunit;

namespace MivaLin.Tests
{
    // The splash screen's sign-in chain and the Settings screen, from the start as the host drives them.
    public class SignInJobTests : IDisposable
    {
        static readonly string ServerDll = typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDll").Value;

        // An older backend: the v4 sign-in, mobile configuration and order lookup are not found, and its EULA must be approved.
        // Its configuration names a weight unit and a cart type the app doesn't know.
        class OldServer : ServerFixture
        {
            public OldServer() : base(Data()) { }
            static string Data()
            {
                var d = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(ServerDll), "data.json")));
                d["eulaRequired"] = true;
                d["config"]["weightUOM"] = "Oz";
                d["config"]["supportedCartTypes"] = new JsonArray("BASKET", "CRATE");
                d["missingRoutes"] = new JsonArray(new[] { "customer/signin", "mobile/configuration", "configuration/mobile", "order/lookup" }.Select(r => (JsonNode)("/services/v4/" + r)).ToArray());
                var file = Path.Combine(Path.GetTempPath(), "mivalin-old-" + Guid.NewGuid().ToString("N") + ".json");
                File.WriteAllText(file, d.ToJsonString());
                return file;
            }
        }

        // The server stand-in publishing to the broker .ci/run starts (its port in MIVALIN_RABBIT_PORT, else the default one).
        class BrokerServer : ServerFixture
        {
            public static readonly int Port = int.TryParse(Environment.GetEnvironmentVariable("MIVALIN_RABBIT_PORT"), out var p) ? p : 5672;
            public BrokerServer() : base(null, Port) { }
        }

        ServerFixture server;
        string dataDir;
        public void Dispose()
        {
            server?.Dispose();
            SmartHttpClient.setProxyEnabled(false);
            if (dataDir != null && Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }

        static void Until<T>() => Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is T), AndroidHost.Dump());
        static string Text(string id) => ((TextView)AndroidHost.Find(id))?.Text;

        // The app started again on the same device (its data folder), up to the Settings screen, as ServerFixture.StartApp does.
        void Restart()
        {
            Environment.SetEnvironmentVariable("MIVALIN_DATA_DIR", dataDir ??= Path.Combine(Path.GetTempPath(), "mivalin-test-" + Guid.NewGuid().ToString("N")));
            typeof(LanguageUtils).GetField("nativeLanguageUtil", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            AndroidHost.Start(typeof(SplashScreenView).Assembly);
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.Find("Cancel") != null), AndroidHost.Dump());
            AndroidHost.Tap("Cancel");
            AndroidHost.Tap("splashImageView", 9);
            Until<SettingsActivity>();
        }

        static void Save(string address)
        {
            AndroidHost.Type("serverIpEditText", address);
            AndroidHost.Tap("saveButton");
        }

        static void Before(string[] paths, string first, string then)
        {
            int a = Array.IndexOf(paths, first), b = Array.LastIndexOf(paths, then);
            Assert.True(a >= 0 && b > a, first + " before " + then + ": " + string.Join(" ", paths));
        }

        [Fact]
        public void AnOlderServerIsSignedInThroughTheFallbacksTheEulaFirstAndADeviceWithAnOrderReturnsToIt()
        {
            server = new OldServer();
            using var requests = new AppUpdateTests.Requests();
            Restart();
            Save(server.Url);
            // v4 sign-in is not found: v3 answers that the EULA must be approved.
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.Find("eulaCloseBtn") != null), AndroidHost.Dump());
            Before(requests.Paths, "/services/v4/customer/signin", "/services/v3/customer/signin");
            Assert.Null(AndroidHost.Find("chkState")); // the build changes no EULA language
            // The page fills the 1920 px screen at density 2 but the title (64 dp), the buttons (56 dp) and the margins (58 px).
            Assert.Equal(1372, AndroidHost.Find("webViewContainer").LayoutParameters.Height);
            AndroidHost.Tap("eulaCloseBtn");
            Until<ScanCartView>();
            var paths = requests.Paths;
            Before(paths, "/services/eula/approve", "/services/v3/customer/signin");
            Before(paths, "/services/v4/mobile/configuration", "/services/v4/configuration/mobile");
            Before(paths, "/services/v4/configuration/mobile", "/services/configbycategory");
            Before(paths, "/services/v4/order/lookup", "/services/order/lookup");

            // The device takes a cart; started again, its order's screen opens, and the approved EULA is not asked again.
            AndroidHost.Scan("CART0001", "qr");
            Until<MainActivity>();
            long order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder().id;
            Restart();
            Save(server.Url);
            Until<MainActivity>();
            Assert.Null(AndroidHost.Find("eulaCloseBtn"));
            Assert.Equal(order, SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder().id);
        }

        [Fact]
        public void AServerOutOfReachGivesTryAgainAndTheRetrySignsInOnceItIsUp()
        {
            // A free loopback port where no server listens yet.
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
            Restart();
            Save(url);
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.Find("Try again") != null), AndroidHost.Dump());
            Assert.IsType<SplashScreenView>(AndroidHost.TopActivity);

            var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var a in new[] { ServerDll, "--urls", url, "--rabbit-port", "0" }) psi.ArgumentList.Add(a);
            using var process = Process.Start(psi);
            try
            {
                process.OutputDataReceived += (s, e) => { }; process.BeginOutputReadLine();
                process.ErrorDataReceived += (s, e) => { }; process.BeginErrorReadLine();
                using var http = new HttpClient();
                Assert.True(SpinWait.SpinUntil(() => { try { http.GetAsync(url).Wait(); return true; } catch (AggregateException) { return false; } }, 30000));
                AndroidHost.Tap("Try again");
                Until<ScanCartView>();
            }
            finally { process.Kill(true); }
        }

        [Fact]
        public void ThePubSubQueueOfTheDeviceIsOpenWhenTheConfigurationNamesABroker()
        {
            server = new BrokerServer();
            server.StartApp();
            Until<ScanCartView>();
            using var connection = new ConnectionFactory { HostName = "127.0.0.1", Port = BrokerServer.Port }.CreateConnection();
            // The app's queue is the device's uuid, exclusive to its own connection: another connection finds it locked.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                using var channel = connection.CreateModel();
                try { channel.QueueDeclarePassive(DeviceUtils.getUuid()); return false; }
                catch (OperationInterruptedException e) { return e.ShutdownReason.ReplyCode == 405; }
            }, 10000));
        }

        [Fact]
        public void AnAddressShorterThanFourCharactersBecomesTheCodesLocalAddress()
        {
            // The app's own proxy setting points at a listener here, which records the request line and answers nothing:
            // the address the app would use is seen, and nothing beyond this machine is called.
            var proxy = new TcpListener(IPAddress.Loopback, 0); proxy.Start();
            int port = ((IPEndPoint)proxy.LocalEndpoint).Port;
            var seen = new System.Collections.Concurrent.ConcurrentQueue<string>();
            _ = Task.Run(async () =>
            {
                try
                {
                    while (true)
                        using (var c = await proxy.AcceptTcpClientAsync())
                            try { seen.Enqueue(new StreamReader(c.GetStream(), Encoding.ASCII).ReadLine()); } catch (IOException) { }
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
            });
            try
            {
                Restart();
                AndroidHost.Type("proxyEditText", "127.0.0.1:" + port);
                Save("http://proxied.invalid");
                Assert.True(AndroidHost.RunUntil(() => seen.Contains("POST http://proxied.invalid/services/v4/customer/signin HTTP/1.1")), string.Join("\n", seen));
                Assert.Equal("127.0.0.1:" + port, SmartHttpClient.getProxyHost());

                Assert.True(AndroidHost.RunUntil(() => AndroidHost.Find("Cancel") != null), AndroidHost.Dump());
                AndroidHost.Tap("Cancel");
                AndroidHost.Tap("splashImageView", 9);
                Until<SettingsActivity>();
                Assert.Equal("127.0.0.1:" + port, Text("proxyEditText"));
                Save("12");
                Assert.True(AndroidHost.RunUntil(() => seen.Contains("POST http://192.168.1.12:8081/services/v4/customer/signin HTTP/1.1")), string.Join("\n", seen));
            }
            // Nothing left pointing at the code's local address once the proxy is off.
            finally { SmartResolver.GetInstance<IApplicationLifecycleManager>().SetServerIp("http://proxied.invalid"); proxy.Stop(); }
        }
    }
}
