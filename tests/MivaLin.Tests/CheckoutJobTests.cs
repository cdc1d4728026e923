using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using Android.App;
using Android.Widget;
using com.mivalin.android.core;
using Xunit;

namespace MivaLin.Tests
{
    // The shopper's checkout jobs from the start, as the host drives them, each on a fresh server stand-in.
    public class CheckoutJobTests : IDisposable
    {
        // The seed data with the mobile configuration's own bags and split bill switched on.
        class FlagsServer : ServerFixture
        {
            /// <summary>
            /// The base server is given the path of the modified seed file.
            /// </summary>
            public FlagsServer() : base(Flags()) { }
            static string Flags()
            {
                // The test assembly names the server's assembly path in its ServerDll metadata;
                // the seed data.json is read from the same folder.
                var dll = typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDll").Value;
                var data = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(dll), "data.json")));
                data["config"]["useOwnPackages"] = true; data["config"]["allowSplitBill"] = true;
                // A new GUID in the name gives each FlagsServer its own file, so no instance
                // overwrites another's data.
                var file = Path.Combine(Path.GetTempPath(), "mivalin-flags-" + Guid.NewGuid().ToString("N") + ".json");
                File.WriteAllText(file, data.ToJsonString());
                return file;
            }
        }

        /// <summary>
        /// Stays null until a test or Filled sets it, so a test can choose FlagsServer before
        /// filling carts.
        /// </summary>
        ServerFixture server;
        readonly HttpClient http = new HttpClient();
        public void Dispose() { server?.Dispose(); http.Dispose(); }

        /// <summary>
        /// Gives null when no view has the id; a found view that is not a TextView makes the cast
        /// throw.
        /// </summary>
        static string Text(string id) => ((TextView)AndroidHost.Find(id))?.Text;
        static void Until<T>() => Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is T), AndroidHost.Dump());
        static void UntilPayment() => Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is PaymentOptionsView), AndroidHost.Dump());
        /// <summary>
        /// The current order's id from the app, used to look that order up on the server.
        /// </summary>
        static long OrderId => Shared.SmartResolver.GetInstance<Shared.ITransactionLifecycleManager>().GetSmartOrder().id;

        // A fresh device on the scan screen with a cart and the given items.
        void Filled(string cart, params string[] items)
        {
            // An existing server is kept, so a FlagsServer set earlier and a second simulated
            // device within one test share the same server.
            server ??= new ServerFixture();
            server.StartApp();
            Until<ScanCartView>();
            AndroidHost.Scan(cart, "qr");
            Until<MainActivity>();
            // A dialog may show on entering the cart; it is dismissed only when present.
            if (AndroidHost.Find("dialogOkButton") != null) AndroidHost.Tap("dialogOkButton");
            foreach (var item in items) AndroidHost.Scan(item);
        }

        string Post(string path, string body, string token = null)
        {
            // A null body is sent as empty JSON content.
            var req = new HttpRequestMessage(HttpMethod.Post, server.Url + path) { Content = new StringContent(body ?? "", Encoding.UTF8, "application/json") };
            if (token != null) req.Headers.Add("Authorization", "Bearer " + token);
            // The synchronous send blocks the test thread, and the assertion names the failing
            // path.
            var resp = http.Send(req);
            Assert.True(resp.IsSuccessStatusCode, path);
            return resp.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void CheckoutShowsTheTotalsTheWaveValidatesOneCartAtATime()
        {
            Filled("CART0001", "7290000000015", "7290000000022");
            // A second cart is added through the menu, so the checkout has two carts to weigh.
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("Manage carts");
            AndroidHost.Scan("CART0002", "qr");
            AndroidHost.Tap("doneButton");
            Until<MainActivity>();
            AndroidHost.Tap("checkoutButton");
            Until<GoToCheckoutView>();
            // The totals are the two scanned items across the carts.
            Assert.Equal("16.4", Text("priceTextView"));
            Assert.Equal("2", Text("itemsCountTextView"));
            Assert.Contains("Scan the QR code at the weighing station", AndroidHost.Dump());
            AndroidHost.Scan("WAVE0001", "qr");
            Until<VerifyMultipleCartsView>(); // the first cart is weighed, the second is asked for
            Assert.Contains("Second cart", Text("placeCartTextView"));
            AndroidHost.Tap("continueButton");
            UntilPayment();
        }

        [Fact]
        public void AWaveCodeOnTheScanScreenValidatesItemErrorsShowInTheirPopup()
        {
            Filled("BASK0001", "7290000000015", "7290000000060");
            // A datamatrix wave code scanned on the scan screen starts validation from there,
            // without going to the checkout screen.
            AndroidHost.Scan("2110000000001211", "datamatrix");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.Find("errorItemDtoDescription") != null), AndroidHost.Dump());
            Assert.Equal("Imported cheese: no price", Text("errorItemDtoDescription"));
            AndroidHost.Tap("okButton"); // the unpriced item has left the order: the rest validates
            UntilPayment();
            // The unpriced item's barcode must be gone from the app's order, not only hidden in
            // the popup.
            Assert.DoesNotContain("7290000000060", Shared.SmartResolver.GetInstance<Shared.ITransactionLifecycleManager>().GetSmartOrder().items.Select(i => i.item.barcode));
        }

        [Fact]
        public void OwnBagsAreAddedAndRemovedThenDoneGoesOnToCheckout()
        {
            // Set before Filled so the device uses the seed with own bags and split bill switched
            // on.
            server = new FlagsServer();
            Filled("CART0001", "7290000000015");
            AndroidHost.Tap("checkoutButton");
            Until<KnownItemsView>();
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.Find("Reusable bag") != null), AndroidHost.Dump());
            // Two adds and one remove on the same row leave 2 and then 1.
            AndroidHost.Tap("addButton#2");
            AndroidHost.Tap("addButton#2");
            Assert.Equal("2", Text("quantitySelector#2"));
            AndroidHost.Tap("removeButton#2");
            Assert.Equal("1", Text("quantitySelector#2"));
            // The picker on the unsuffixed selector sets its quantity to 3.
            AndroidHost.Tap("quantitySelector");
            AndroidHost.Tap("3");
            Assert.Equal("3", Text("quantitySelector"));
            AndroidHost.Tap("doneButton");
            Until<GoToCheckoutView>();
            Assert.Equal("9.7", Text("priceTextView")); // milk 6.90, a reusable bag 2.50, three plastic bags 0.30
        }

        [Fact]
        public void AFailedWeighingOffersGuessesToAddOrRemoveRetryAndBack()
        {
            Filled("CART0001", "7290000000015", "7290000000022");
            // The scale stub sets the reading for WAVE0001 before the code is scanned.
            Post("/stub/box/weight?box=WAVE0001&grams=11830", null); // one milk more than scanned
            AndroidHost.Tap("checkoutButton");
            AndroidHost.Scan("WAVE0001", "qr");
            Until<EwpsAndGuessView>();
            Assert.Equal("Milk 1L", Text("tvItemName#2"));
            AndroidHost.Tap("addRemoveButton");
            // The total after the guessed extra milk is added.
            Assert.Contains("23.3", Text("priceTextView"));
            // A retry returns to the checkout screen, and the second scan of the same box then
            // passes.
            AndroidHost.Tap("retryButton");
            Until<GoToCheckoutView>();
            AndroidHost.Scan("WAVE0001", "qr");
            UntilPayment();

            Filled("CART0002", "7290000000015", "7290000000022"); // another device: the scale reads one milk less
            Post("/stub/box/weight?box=WAVE0001&grams=9750", null);
            AndroidHost.Tap("checkoutButton");
            AndroidHost.Scan("WAVE0001", "qr");
            Until<EwpsAndGuessView>();
            AndroidHost.Tap("addRemoveButton"); // remove the milk
            Assert.DoesNotContain("Milk 1L", AndroidHost.Dump());
            // Going back leaves the guess screen for the cart, whose total reflects the removed
            // milk.
            AndroidHost.Back();
            Until<MainActivity>();
            Assert.Contains("9.50", Text("totalVatIncludedTextView"));
        }

        [Fact]
        public void TheWaitingScreenMovesOnOnceAnOperatorApproves()
        {
            Filled("CART0001", "7290000000046");
            AndroidHost.Tap("checkoutButton");
            AndroidHost.Scan("WAVE0001", "qr");
            Until<UnApprovedInterventionsView>();
            // After four seconds the screen has still not moved on, since nothing has been
            // approved.
            AndroidHost.Wait(4000);
            Assert.IsType<UnApprovedInterventionsView>(AndroidHost.TopActivity);
            // An operator's device approves the age check on the server.
            var token = (string)JsonNode.Parse(Post("/services/v4/customer/signin", "{\"uuid\":\"operator-tablet\",\"password\":\"operator-tablet\"}"))["device"]["token"];
            var order = JsonNode.Parse(Post("/services/v4/order/lookup", "{\"orderId\":" + OrderId + "}", token))["order"];
            // Only interventions that need approval and are still unapproved are approved, each in
            // its own request.
            foreach (var iv in order["interventionResults"].AsArray().Where(i => (bool)i["approvalRequired"] && !(bool)i["approved"]))
                Post("/services/v4/administration/intervention/approve", "{\"id\":" + iv["id"] + ",\"approverId\":\"1\"}", token);
            UntilPayment();
        }

        [Fact]
        public void SplitTheBillDoneGoesToPaymentBackAsks()
        {
            server = new FlagsServer();
            Filled("CART0001", "7290000000015", "7290000000022", "7290000000022");
            AndroidHost.Tap("checkoutButton");
            Until<KnownItemsView>();
            // Done is tapped without adding bags.
            AndroidHost.Tap("doneButton");
            Until<GoToCheckoutView>();
            // Split bill is ticked before the wave code is scanned, so validation leads to the
            // split screen.
            AndroidHost.Tap("splitBillCheckBox");
            AndroidHost.Scan("WAVE0001", "qr");
            Until<SplitBillView>();
            // One unit of that row moves to the split part.
            AndroidHost.Tap("moveToSplitButton#2");
            Assert.Equal("1", Text("splitItemSplittedTextView#2"));
            AndroidHost.Back();
            Assert.NotNull(AndroidHost.Find("dialogCnacelButton")); // going back would lose the split: confirm
            // Cancelling the prompt keeps the split screen and the split.
            AndroidHost.Tap("dialogCnacelButton");
            Assert.IsType<SplitBillView>(AndroidHost.TopActivity);
            AndroidHost.Tap("splitBillDoneButton");
            UntilPayment();
        }
    }
}
