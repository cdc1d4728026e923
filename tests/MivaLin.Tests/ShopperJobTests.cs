using System;
using Android.App;
using Android.Widget;
using com.mivalin.android.core;
using Shared;
using Xunit;

namespace MivaLin.Tests
{
    // The shopper's jobs from the start, as the host drives them (taps, scans, typing), each on a fresh server stand-in.
    public class ShopperJobTests : IDisposable
    {
        readonly ServerFixture server = new ServerFixture();
        public void Dispose() => server.Dispose();

        /// <summary>
        /// Find may return null, and the ?. then gives null, but a found view that is not a
        /// TextView makes the cast throw.
        /// </summary>
        static string Text(string id) => ((TextView)AndroidHost.Find(id))?.Text;
        static long OrderId => SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder().id;

        void OnScanCart()
        {
            BaseViewModel.lastOperationOffline = false; // a start is a new process: a previous app's failed call left no offline mode
            server.StartApp();
            // The screen dump is the failure message, so a timeout shows what the app was on.
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is ScanCartView), AndroidHost.Dump());
        }

        // A known cart opens an order and the scan screen; the store's Wi-Fi notice is closed.
        void OnScanScreen()
        {
            OnScanCart();
            AndroidHost.Scan("CART0001", "qr");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is MainActivity), AndroidHost.Dump());
            // The notice only sometimes appears, so it is tapped only when it is there.
            if (AndroidHost.Find("dialogOkButton") != null) AndroidHost.Tap("dialogOkButton");
        }

        [Fact]
        public void ScanningACartOpensAnOrderAnUnknownOrUsedCartIsRefused()
        {
            OnScanCart();
            AndroidHost.Scan("CART9999", "qr");
            // A refused cart leaves a dialog on ScanCartView, and it must be closed before the
            // next scan.
            Assert.Contains("Error code 301", AndroidHost.Dump());
            AndroidHost.Tap("dialogOkButton");
            AndroidHost.Scan("CART0001", "qr");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is MainActivity), AndroidHost.Dump());
            OnScanCart(); // another device: the cart is on the first one's order
            AndroidHost.Scan("CART0001", "qr");
            Assert.Contains("Error code 208", AndroidHost.Dump());
            Assert.IsType<ScanCartView>(AndroidHost.TopActivity);
        }

        [Fact]
        public void AnOrderCodeContinuesTheOrderOnThisDevice()
        {
            OnScanScreen();
            // Three of the same item build the quantity that the promotion checked below applies
            // to.
            for (int i = 0; i < 3; i++) AndroidHost.Scan("7290000000053");
            long order = OrderId;
            OnScanCart(); // another device
            // The code wraps the order id, padded to ten digits, in "707" on both sides: order 42
            // gives "7070000000042707".
            AndroidHost.Scan("707" + order.ToString("D10") + "707");
            AndroidHost.Tap("dialogOkButton"); // confirm
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is MainActivity), AndroidHost.Dump());
            Assert.Equal(order, OrderId);
            // The order's rows show at once; the row's price is before the promotion's reward ("3 for 12": 15 - 3).
            Assert.Equal("Chocolate 100g", Text("tvItemName"));
            Assert.Contains("12.00", Text("itemPrice"));
        }

        [Fact]
        public void ScannedItemsListTheServersTotalsCouponUnknownAndLinkedItems()
        {
            OnScanScreen();
            AndroidHost.Scan("7290000000015");
            AndroidHost.Scan("7290000000022");
            AndroidHost.Scan("7290000000015");
            var screen = AndroidHost.Dump();
            Assert.Contains("tvItemName TextView \"Milk 1L\"", screen);
            Assert.Contains("quantitySelector Button \"2\"", screen);
            // Two Milk at 13.80 means 6.90 each, and the 23.30 total leaves 9.50 for Bread.
            Assert.Contains("13.80", Text("itemPrice"));
            Assert.Contains("23.30", Text("totalVatIncludedTextView"));
            Assert.Equal("3", Text("tvCartCounter"));
            AndroidHost.Scan("9901234567890");
            Assert.Contains("Error code 90001", AndroidHost.Dump());
            AndroidHost.Tap("dialogOkButton");
            AndroidHost.Scan("7290000009999");
            Assert.Contains("Error code 102", AndroidHost.Dump());
            AndroidHost.Tap("dialogOkButton");
            // Neither refused barcode changes the cart's count.
            Assert.Equal("3", Text("tvCartCounter"));
            AndroidHost.Scan("7290000000077");
            // This barcode opens a choice of linked items, and tapping one adds it: the total
            // rises from 23.30 to 27.80.
            AndroidHost.Tap("Yogurt vanilla");
            Assert.Contains("tvItemName TextView \"Yogurt vanilla\"", AndroidHost.Dump());
            Assert.Contains("27.80", Text("totalVatIncludedTextView"));
            AndroidHost.Scan("2000017007502"); // 750 g of tomatoes, shown in the configured kg
            Assert.Equal("0.750", Text("weight"));
            // The weighed row adds 6.68 to the total (27.80 to 34.48).
            Assert.Contains("34.48", Text("totalVatIncludedTextView"));
        }

        [Fact]
        public void SwipeRemovesARowTheSpinnerSetsTheQuantity()
        {
            OnScanScreen();
            AndroidHost.Scan("7290000000015");
            AndroidHost.Scan("7290000000022");
            AndroidHost.Swipe("Milk 1L");
            // The swipe reveals the row's underlay, and tapping it removes the row, leaving only
            // Bread at 9.50.
            AndroidHost.Tap("underlay#1");
            Assert.DoesNotContain("Milk 1L", AndroidHost.Dump());
            Assert.Contains("9.50", Text("totalVatIncludedTextView"));
            AndroidHost.Tap("quantitySelector");
            AndroidHost.Tap("3");
            Assert.Equal("3", Text("quantitySelector"));
            // Quantity 3 of Bread gives 3 × 9.50 = 28.50.
            Assert.Contains("28.50", Text("totalVatIncludedTextView"));
        }

        [Fact]
        public void ATypedBarcodeIsAddedAnEmptyOneIsNot()
        {
            OnScanScreen();
            AndroidHost.Tap("ManualBarcodeButton");
            AndroidHost.Tap("manualButtonApproveBT");
            // Approving with an empty field adds no row.
            Assert.Null(AndroidHost.Find("tvItemName"));
            AndroidHost.Type("EditText", "7290000000022");
            AndroidHost.Tap("manualButtonApproveBT");
            Assert.Contains("tvItemName TextView \"Bread\"", AndroidHost.Dump());
            Assert.Contains("9.50", Text("totalVatIncludedTextView"));
        }
    }
}
