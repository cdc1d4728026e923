/*
 * Drives the app through the host over the payment paths, each test on its own PaymentServer:
 * Validated brings a new device from the cart scan through item, checkout and wave box to
 * whichever payment screen the store leads to, and each test then follows one route: the option
 * choice, the cashier bag screen, the tower, a paid or pushed event on the broker, the order
 * history, or the shopper menu. PaymentServer can write a seed copy with other payment options per
 * store and can check that a broker answers before a test relies on it. Tests read screen texts
 * through Text and the live order through Order, and poll with Until because the app moves on
 * asynchronously. xUnit builds a new instance per test and disposes it afterwards, so the server
 * field never outlives one test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Android.App;
using Android.Widget;
using RabbitMQ.Client;
using com.mivalin.android.core;
using com.mivalin.android.payment.cashier.pendingOrder;
using com.mivalin.android.payment.PaymentTower;
using Shared;
using Xunit;

namespace MivaLin.Tests
{
    // A server stand-in on its own data file and, for the paid/pushed events, the RabbitMQ broker's port.
    public class PaymentServer : ServerFixture
    {
        /// <summary>
        /// Both arguments go unchanged to ServerFixture; tests pass a data file, a broker port, or
        /// neither.
        /// </summary>
        public PaymentServer(string dataFile = null, int rabbitPort = 0) : base(dataFile, rabbitPort) { }

        // The seed data with other payment options per store (store id -> option names).
        public static string WithPaymentOptions(params string[][] optionsByStore)
        {
            // The ServerDll assembly metadata gives the server's dll path, and data.json is read
            // from that dll's folder; First throws if the attribute is absent.
            var dll = typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDll").Value;
            var d = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(dll), "data.json")));
            // Store i of the seed gets optionsByStore[i] as its whole paymentOptions array, and
            // stores beyond the given arrays keep theirs; the first test's call gives store 0
            // CreditCard, Cashier and PaymentTower and store 1 CreditCard and Cashier.
            for (int i = 0; i < optionsByStore.Length; i++) d["stores"][i]["paymentOptions"] = new JsonArray(optionsByStore[i].Select(o => (JsonNode)o).ToArray());
            // GetTempFileName creates an empty file with a unique name, which is overwritten with
            // the edited JSON; its path is what the constructor takes as dataFile.
            var file = Path.GetTempFileName();
            File.WriteAllText(file, d.ToJsonString());
            return file;
        }

        // .ci/run starts a broker and names its port in MIVALIN_RABBIT_PORT; a plain run expects one on the default port.
        public static int BrokerPort()
        {
            // An unset or non-numeric variable falls back to 5672, the standard AMQP port.
            int port = int.TryParse(Environment.GetEnvironmentVariable("MIVALIN_RABBIT_PORT"), out var p) ? p : 5672;
            bool answers;
            // Wait(3000) gives false if the connect has not finished within three seconds; a
            // refused connection faults the task, so Wait throws an AggregateException, which
            // counts as no answer.
            try { using var c = new TcpClient(); answers = c.ConnectAsync("127.0.0.1", port).Wait(3000) && c.Connected; }
            catch (AggregateException) { answers = false; }
            // Failing here names the missing broker at once, instead of the test timing out later
            // in an Until that waits for a broker event.
            Assert.True(answers, $"No RabbitMQ broker answers on 127.0.0.1:{port}: start rabbitmq-server (or run .ci/run, which does) and set MIVALIN_RABBIT_PORT if it is not 5672.");
            return port;
        }
    }

    // Payment, receipt, history and the shopper menu, from the start as the host drives them, each on a fresh server stand-in.
    public class PaymentJobTests : IDisposable
    {
        /// <summary>
        /// Assigned inside each test; the null-conditional Dispose covers a test that fails before
        /// its first line sets it.
        /// </summary>
        PaymentServer server;
        public void Dispose() => server?.Dispose();

        /// <summary>
        /// A view the host cannot find gives null instead of throwing, so Text can sit inside an
        /// Until that waits for the view to appear.
        /// </summary>
        static string Text(string id) => ((TextView)AndroidHost.Find(id))?.Text;
        /// <summary>
        /// The order is fetched from the resolver on every read, so after an order is finished the
        /// next read returns the new one, which the paid test relies on when it compares ids.
        /// </summary>
        static SmartOrder Order => SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
        /// <summary>
        /// On timeout the host's Dump becomes the failure message; the default wait is 30 seconds.
        /// </summary>
        static void Until(Func<bool> condition, int ms = 30000) => Assert.True(AndroidHost.RunUntil(condition, ms), AndroidHost.Dump());

        // A new device scans a cart and an item, checks out and scans the wave box's code: the server validates the order.
        void Validated(string cart = "CART0001", string wave = "WAVE0001", string item = "7290000000015")
        {
            server.StartApp();
            Until(() => AndroidHost.TopActivity is ScanCartView);
            AndroidHost.Scan(cart, "qr");
            Until(() => AndroidHost.TopActivity is MainActivity);
            // The dialog after the cart scan is optional; it is dismissed only when it shows, so
            // both cases carry on.
            if (AndroidHost.Find("dialogOkButton") != null) AndroidHost.Tap("dialogOkButton");
            AndroidHost.Scan(item);
            AndroidHost.Tap("checkoutButton");
            AndroidHost.Scan(wave, "qr");
            // Which of the three screens comes depends on the store's payment options and on open
            // interventions; callers then assert the one they expect.
            Until(() => AndroidHost.TopActivity is PaymentOptionsView || AndroidHost.TopActivity is PaymentTowerView || AndroidHost.TopActivity is UnApprovedInterventionsView);
        }

        // The cashier screen: a plastic bag is taken, Done posts the order and the payment barcode shows.
        void PostedAtCashier()
        {
            Validated();
            // The default seed's first store offers a choice, so Cashier is tapped by its title on
            // the options screen.
            AndroidHost.Tap("Cashier");
            Until(() => AndroidHost.Find("BagsDoneButton") != null);
            // One plastic bag is added, so the posted order holds the item and one bag.
            AndroidHost.Tap("+");
            AndroidHost.Tap("BagsDoneButton");
            // The order id text filling in is the sign that Done posted the order.
            Until(() => !string.IsNullOrEmpty(Text("orderIdTv")));
        }

        /// <summary>
        /// Asks the stub to mark the current order paid; the tests that call this start their
        /// server with a broker port, over which the paid event reaches the app.
        /// </summary>
        void Paid()
        {
            using var http = new HttpClient();
            http.GetAsync(server.Url + "/stub/order/paid?orderId=" + Order.id).Wait();
        }

        [Fact]
        public void TwoCardOrCashOptionsGoToTheTowerSeveralOpenTheChoiceWhereCreditCardStaysOff()
        {
            // The first array is store 0's options and the second store 1's, the store that
            // CART0101 and WAVE0101 reach below.
            server = new PaymentServer(PaymentServer.WithPaymentOptions(new[] { "CreditCard", "Cashier", "PaymentTower" }, new[] { "CreditCard", "Cashier" }));
            Validated();
            Assert.IsType<PaymentOptionsView>(AndroidHost.TopActivity);
            Assert.Equal(new[] { "Credit card", "Cashier" }, new[] { Text("paymentOptionTitle"), Text("paymentOptionTitle#2") });
            // Credit card stays off: tapping it leaves the shopper on the choice screen, while
            // Cashier below opens the cashier payment.
            AndroidHost.Tap("Credit card");
            Assert.IsType<PaymentOptionsView>(AndroidHost.TopActivity);
            AndroidHost.Tap("Cashier");
            Until(() => AndroidHost.TopActivity is PosPaymentView);

            // Validated starts the app again on the same server; the second store's two options,
            // credit card and cashier, send the shopper straight to the tower rather than to the
            // choice.
            Validated("CART0101", "WAVE0101");
            Assert.IsType<PaymentTowerView>(AndroidHost.TopActivity);
        }

        [Fact]
        public void CashierBagsAreAddedAndRemovedDonePostsTheOrderAndShowsItsBarcodeThenTheRatePopup()
        {
            server = new PaymentServer(rabbitPort: PaymentServer.BrokerPort()); // a removal settles no intervention: no order event moves the shopper
            Validated();
            AndroidHost.Tap("Cashier");
            Until(() => AndroidHost.Find("BagsDoneButton") != null);
            Assert.Contains("\"Plastic bag\"", AndroidHost.Dump());
            AndroidHost.Tap("+");
            AndroidHost.Tap("+");
            AndroidHost.Tap("-");
            // Two taps on + and one on - leave exactly one bag line with quantity 1.
            Assert.Equal(1, Order.items.Single(i => i.item.barcode == "7290000000107").quantity);
            Assert.Equal(7.0, Order.totalPrice, 2);
            // A second's pause gives any order event from the removal time to act; the screen must
            // still be the cashier one.
            AndroidHost.Wait(1000);
            Assert.IsType<PosPaymentView>(AndroidHost.TopActivity);
            AndroidHost.Tap("BagsDoneButton");
            Until(() => !string.IsNullOrEmpty(Text("orderIdTv")));
            // Done moves the order to Locked.
            Assert.Equal(OrderStatus.Locked, Order.status);
            Assert.Equal(SmartResolver.GetInstance<IPaymentBarcodeGenerator>().GetBarcodeToShow(), Text("orderIdTv"));
            // The shown barcode is the generator's output, the order id followed by its check
            // digit.
            Assert.StartsWith(Order.id.ToString(), Text("orderIdTv"));
            Assert.Equal("7", Text("titleTextView"));
            // The rate popup appears on its own, within 16 seconds.
            Until(() => AndroidHost.Find("rateBtn") != null, 16000);
        }

        [Fact]
        public void TheTowerShowsTotalAndBarcodeItsScanLoadsTheTicketTheFinishScreenRatesAndGoesBack()
        {
            server = new PaymentServer();
            Validated("CART0101", "WAVE0101"); // store 2 has one option, the tower
            // With a single option the bag screen opens without a choice.
            Until(() => AndroidHost.Find("BagsDoneButton") != null);
            AndroidHost.Tap("BagsDoneButton");
            Until(() => !string.IsNullOrEmpty(Text("cashierPaymentOrderIdTextView")));
            Assert.Contains("6.90", Text("totalPriceCurrencyTV"));
            // The tower's code is scanned with the default symbology, unlike the qr scans of carts
            // and boxes.
            AndroidHost.Scan("TOWER01");
            Until(() => AndroidHost.TopActivity is PaymentTowerFinishView);
            // Paying at the tower leaves the order Pending.
            Assert.Equal(OrderStatus.Pending, Order.status);
            Assert.Equal("Thank you, your payment is done", Text("paymentTowerFinishTextView"));
            Until(() => AndroidHost.Find("rateBtn") != null, 16000);
            AndroidHost.Type("rating", "4");
            AndroidHost.Tap("rateBtn");
            // Sending a rating closes the popup.
            Assert.Null(AndroidHost.Find("rateBtn"));
            AndroidHost.Tap("headerBackText");
            // The header's back text returns from the finish screen to the tower.
            Until(() => AndroidHost.TopActivity is PaymentTowerView);
        }

        [Fact]
        public void OrderPaidOnTheBrokerShowsTheInvoiceAndFinishStartsANewOrder()
        {
            server = new PaymentServer(rabbitPort: PaymentServer.BrokerPort());
            PostedAtCashier();
            // Kept to prove below that the next order gets a new id.
            long paid = Order.id;
            Paid();
            Until(() => AndroidHost.TopActivity is OkStatusView);
            // The invoice counts as loaded once its image has bytes.
            Until(() => ((com.mivalin.android.core.Views.Image.ScaleImageView)AndroidHost.Find("invoicepdfview"))?.RawImage?.Length > 0);
            // Counted first, so only an intent raised by Share makes the wait succeed.
            int intents = AndroidHost.ExternalIntents.Count;
            AndroidHost.Tap("Share");
            Until(() => AndroidHost.ExternalIntents.Count > intents);
            // Done ends the paid order and returns to the cart scan, where a new order begins.
            AndroidHost.Tap("doneTextView");
            Until(() => AndroidHost.TopActivity is ScanCartView);
            AndroidHost.Scan("CART0001", "qr");
            Until(() => AndroidHost.TopActivity is MainActivity);
            Assert.NotEqual(paid, Order.id);
        }

        [Fact]
        public void OrderPushedOnTheBrokerMovesTheWaitingShopperToPayment()
        {
            server = new PaymentServer(rabbitPort: PaymentServer.BrokerPort());
            Validated(item: "7290000000046"); // beer: an age check the shopper waits on
            Assert.IsType<UnApprovedInterventionsView>(AndroidHost.TopActivity);
            // Published here, with the age check still open on the server, so the waiting screen's own order checks can't move it.
            using var connection = new ConnectionFactory { HostName = "127.0.0.1", Port = PaymentServer.BrokerPort() }.CreateConnection();
            using var channel = connection.CreateModel();
            // The inner body carries the device, the current order and a Validated status.
            var inner = JsonSerializer.SerializeToUtf8Bytes(new { deviceId = DeviceUtils.getId(), orderId = Order.id, status = "Validated", totalPrice = 20.0 });
            // The empty exchange name is the AMQP default exchange, which routes by queue name, so
            // the routing key is the device's uuid; messageBody is a byte array, which
            // System.Text.Json writes as a base64 string.
            channel.BasicPublish("", DeviceUtils.getUuid(), null, JsonSerializer.SerializeToUtf8Bytes(new { messageType = "OrderPushed", messageBody = inner, messageId = "1" }));
            // The pushed order moves the shopper from the waiting screen to the payment options.
            Until(() => AndroidHost.TopActivity is PaymentOptionsView);
        }

        [Fact]
        public void MyOrdersListsThePaidOrderARowOpensItsInvoiceAndShareHandsItOn()
        {
            server = new PaymentServer(rabbitPort: PaymentServer.BrokerPort());
            PostedAtCashier();
            long paid = Order.id;
            Paid();
            Until(() => AndroidHost.TopActivity is OkStatusView);
            // Done on the receipt leads back to the cart scan, where the menu is open to a shopper
            // without an order.
            AndroidHost.Tap("doneTextView");
            Until(() => AndroidHost.TopActivity is ScanCartView);
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("My orders");
            Until(() => AndroidHost.Find("historicalTransactionId") != null);
            // The history's first row is the order just paid.
            Assert.Equal(paid.ToString(), Text("historicalTransactionId"));
            // Only requests made while this block is open are examined, so the image checked is
            // the one opened from the history row.
            using (var requests = new AppUpdateTests.Requests())
            {
                AndroidHost.Tap("viewHistoricalTransactionBtn");
                Until(() => ((com.mivalin.android.core.Views.Image.ScaleImageView)AndroidHost.Find("invoicepdfview"))?.RawImage?.Length > 0);
                // The switch starts on the retailer's invoice, and the first image asked for is that one.
                Assert.EndsWith("/metro/invoiceImg", requests.Paths.First(p => p.EndsWith("invoiceImg")));
            }
            // Counted before Share, so only a new intent ends the wait.
            int intents = AndroidHost.ExternalIntents.Count;
            AndroidHost.Tap("Share");
            Until(() => AndroidHost.ExternalIntents.Count > intents);
            // Back from the invoice returns to the history list.
            AndroidHost.Back();
            Until(() => AndroidHost.Find("historicalTransactionId") != null);
        }

        [Fact]
        public void MenuAddsAndRemovesCartsSwitchesLanguageAndResetsTheOrder()
        {
            server = new PaymentServer();
            server.StartApp();
            Until(() => AndroidHost.TopActivity is ScanCartView);
            AndroidHost.Scan("CART0001", "qr");
            Until(() => AndroidHost.TopActivity is MainActivity);
            if (AndroidHost.Find("dialogOkButton") != null) AndroidHost.Tap("dialogOkButton");
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("Manage carts");
            Until(() => AndroidHost.TopActivity is ScanMultipleCartsView);
            AndroidHost.Scan("CART0002", "qr");
            // Both the order and the list must show the second cart before the third scan.
            Until(() => Order.carts.Count == 2 && AndroidHost.Find("rowNumber#2") != null);
            AndroidHost.Scan("BASK0001", "qr"); // a third cart is beyond the store's maxCartNum, 2
            Assert.Equal("Too many carts", Text("titleTextView"));
            // The refusal names the limit of 2.
            Assert.Contains("2", Text("descriptionTextView"));
            AndroidHost.Tap("dialogOkButton");
            // The remove screen takes a cart by scanning it.
            AndroidHost.Tap("removeCartButton");
            Until(() => AndroidHost.TopActivity is RemoveCartView);
            AndroidHost.Scan("CART0002", "qr");
            Until(() => AndroidHost.TopActivity is ScanMultipleCartsView && AndroidHost.Find("rowNumber#2") == null);
            Assert.Single(Order.carts);
            // The removed cart can be added again.
            AndroidHost.Scan("CART0002", "qr");
            Until(() => AndroidHost.Find("rowNumber#2") != null);
            // Swiping a row and confirming is the second way to remove a cart.
            AndroidHost.Swipe("rowNumber#2");
            AndroidHost.Tap("dialogOkButton");
            Until(() => Order.carts.Count == 1 && AndroidHost.Find("rowNumber#2") == null);
            AndroidHost.Tap("doneButton");
            Until(() => AndroidHost.TopActivity is MainActivity);

            AndroidHost.Tap("menuLayout"); // a new device starts in the first language, Hebrew; the texts follow the choice
            Assert.NotNull(AndroidHost.Find("שפה"));
            // Tapping the current language opens the choice, where English is picked; the Hebrew
            // label gone from the screen shows the texts changed.
            AndroidHost.Tap("עברית");
            AndroidHost.Tap("English");
            Until(() => AndroidHost.TopActivity is MainActivity && AndroidHost.Find("שפה") == null);
            AndroidHost.Tap("menuLayout");
            Assert.NotNull(AndroidHost.Find("Language"));
            AndroidHost.Tap("English");
            AndroidHost.Tap("עברית");
            Until(() => AndroidHost.TopActivity is MainActivity && AndroidHost.Find("Language") == null);
            AndroidHost.Tap("menuLayout");
            Assert.NotNull(AndroidHost.Find("שפה"));
            // Reset asks for confirmation and then returns to the cart scan.
            AndroidHost.Tap("Reset order");
            AndroidHost.Tap("dialogOkButton");
            Until(() => AndroidHost.TopActivity is ScanCartView);
            AndroidHost.Scan("CART0002", "qr"); // the released order let its carts go
            Until(() => AndroidHost.TopActivity is MainActivity);
        }

        [Fact]
        public void OnPaymentTheMenuRatesTheExperienceAndStartsANewOrder()
        {
            server = new PaymentServer();
            // Ends on the cashier screen with the order posted, no broker needed.
            PostedAtCashier();
            AndroidHost.Tap("menuLayout");
            // The menu opens the rate popup on demand; sending a rating closes it as the automatic
            // popup does.
            AndroidHost.Tap("Rate experience");
            AndroidHost.Type("rating", "3");
            AndroidHost.Tap("rateBtn");
            Assert.Null(AndroidHost.Find("rateBtn"));
            AndroidHost.Tap("menuLayout");
            // A new order also asks for confirmation before returning to the cart scan.
            AndroidHost.Tap("Start a new order");
            AndroidHost.Tap("dialogOkButton");
            Until(() => AndroidHost.TopActivity is ScanCartView);
        }
    }
}
