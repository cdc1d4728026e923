using System;
using Android.App;
using com.mivalin.android.core;
using Xunit;

namespace MivaLin.Tests
{
    // Issue 12: the shopper's jobs from the start (J2-J6), as the host drives them, each against a fresh server stand-in.
    public class ShopperJobTests : IDisposable
    {
        readonly ServerFixture server = new ServerFixture();
        public void Dispose() => server.Dispose();

        // Started, signed in, on ScanCart; a known cart opens an order and the scan screen (the store's Wi-Fi notice closed).
        void OnScanScreen(string cart = "CART0001")
        {
            server.StartApp();
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is ScanCartView), AndroidHost.Dump());
            AndroidHost.Scan(cart, "qr");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is MainActivity), AndroidHost.Dump());
            if (AndroidHost.Find("dialogOkButton") != null) AndroidHost.Tap("dialogOkButton");
        }

        [Fact]
        public void J4LinkedItem()
        {
            OnScanScreen();
            AndroidHost.Scan("7290000000077");
            var inspector = Shared.SmartResolver.GetInstance<Shared.ILinkedItemModelInspector>();
            Assert.True(false, (inspector.Items?.Count ?? -1) + "\n" + AndroidHost.Dump());
        }
    }
}
