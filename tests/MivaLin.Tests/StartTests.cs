using Android.App;
using com.mivalin.android.core;
using Xunit;

namespace MivaLin.Tests
{
    // The start chain runs for real, from MainApplication to the splash screen's sign-in against the server.
    public class StartTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public StartTests(ServerFixture server) { this.server = server; }

        [Fact]
        public void MainApplicationStartsAndTheSplashScreenSignsInAgainstTheServer()
        {
            server.StartApp();
            // Signed in, configured, and moved on to the first screen of a device with no order.
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is ScanCartView), AndroidHost.Dump());
            Assert.Contains("scanInstructionTextView", AndroidHost.Dump());
        }
    }
}
