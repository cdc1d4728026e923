using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Android.App;
using com.mivalin.android.core;
using com.mivalin.android.Sampling;
using Xunit;

namespace MivaLin.Tests
{
    // Issue 15, J18-J25: the operator's side from the menu's admin prompt, as the host drives it, against the server stand-in.
    [Collection("AdminJobs")]
    public class AdminJobTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public AdminJobTests(ServerFixture server) { this.server = server; }

        internal static void Start(ServerFixture server)
        {
            server.StartApp();
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is ScanCartView), AndroidHost.Dump());
        }

        // The menu's top (order) row opens the password prompt; the password is typed and confirmed.
        internal static void Login(string password, bool openPrompt = true)
        {
            if (openPrompt) { AndroidHost.Tap("menuLayout"); AndroidHost.Tap("titleTextView#2"); }
            AndroidHost.Type("passwordEditText", password);
            AndroidHost.Tap("dialogOkButton");
        }

        internal static string Text(string id) => (AndroidHost.Find(id) as Android.Widget.TextView)?.Text;

        [Fact]
        public void J18_AdminLoginRefusesWrongAndDisabledAndEmptyThenEntersByRoleAndLogsOut()
        {
            Start(server);
            Login("9999");
            Assert.Equal("Wrong password", Text("invalidPasswordTextView"));
            Login("", false);
            Assert.Equal("Wrong password", Text("invalidPasswordTextView"));
            Login("4444", false);
            Assert.Equal("The user is disabled", Text("invalidPasswordTextView"));
            Login("1111", false);
            Assert.IsType<AdminStoreSelectionView>(AndroidHost.TopActivity);
            AndroidHost.Tap("menuLayout");
            Assert.NotNull(AndroidHost.Find("Hello Ada Admin"));
            AndroidHost.Tap("adminLogOutButton");
            Assert.IsType<ScanCartView>(AndroidHost.TopActivity);

            Login("3333");
            Assert.IsType<SamplingOptionsView>(AndroidHost.TopActivity);
        }

        [Fact]
        public void J19_StoresAreListedSearchedAndPickedAndBackSignsOut()
        {
            Start(server);
            Login("2222");
            Assert.NotNull(AndroidHost.Find("WelviTec Center"));
            AndroidHost.Tap("searchImageView");
            AndroidHost.Type("searchTextEdit", "North");
            Assert.Null(AndroidHost.Find("WelviTec Center"));
            AndroidHost.Tap("WelviTec North");
            Assert.IsType<AdminOrderListView>(AndroidHost.TopActivity);
            Assert.Equal("WelviTec North", Text("storeNameTextView"));
            AndroidHost.Back();
            Assert.IsType<AdminStoreSelectionView>(AndroidHost.TopActivity);
            AndroidHost.Back();
            Assert.IsType<ScanCartView>(AndroidHost.TopActivity);
        }

        [Fact]
        public void J20_OrderListFiltersByStatusAndCartSearchesByIdAndARowOpensTheOrder()
        {
            Start(server);
            AndroidHost.Scan("CART0002");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is MainActivity), AndroidHost.Dump());
            while (AndroidHost.Find("dialogOkButton") != null) AndroidHost.Tap("dialogOkButton");
            AndroidHost.Scan("7290000000015");
            AndroidHost.Tap("menuLayout");
            var row = Enumerable.Range(1, 5).Select(n => Text("titleTextView#" + n)).First(t => t?.StartsWith("Order ") == true);
            var order = row.Split(' ').Last();
            AndroidHost.Tap(row);
            Login("1111", false);
            AndroidHost.Tap("WelviTec Center");
            Assert.IsType<AdminOrderListView>(AndroidHost.TopActivity);
            Assert.Equal(order, Text("orderIdTextView"));
            Assert.Equal("1", Text("orderCountTextView"));
            Assert.Null(AndroidHost.Find("Pending approval"));
            AndroidHost.Tap("Paid");
            Assert.Null(AndroidHost.Find("orderIdTextView"));
            AndroidHost.Tap("In progress");
            Assert.Equal(order, Text("orderIdTextView"));
            AndroidHost.Tap("All");
            AndroidHost.Tap("scanCartButton");
            Assert.IsType<AdminScanCartView>(AndroidHost.TopActivity);
            AndroidHost.Scan("CART0001");
            Assert.Equal("No orders found", Text("emptyListTextView"));
            AndroidHost.Tap("scanCartButton");
            AndroidHost.Scan("CART0002");
            Assert.Equal(order, Text("orderIdTextView"));
            AndroidHost.Type("searchTextEdit", "999999");
            Assert.Null(AndroidHost.Find("orderIdTextView"));
            Assert.Equal("No orders found", Text("emptyListTextView"));
            AndroidHost.Type("searchTextEdit", order);
            AndroidHost.Tap("orderIdTextView");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is AdminOrderPageView), AndroidHost.Dump());
        }

        // A shopper order on CART0002 with milk and beer (beer: an age check once validated), at the wave if asked; then the admin
        // signs in from the menu's order row and opens it from the store's order list. Returns the order id.
        internal static string OpenOrder(ServerFixture server, bool validate = false)
        {
            Start(server);
            AndroidHost.Scan("CART0002");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is MainActivity), AndroidHost.Dump());
            while (AndroidHost.Find("dialogOkButton") != null) AndroidHost.Tap("dialogOkButton");
            AndroidHost.Scan("7290000000015");
            AndroidHost.Scan("7290000000046");
            if (validate)
            {
                AndroidHost.Tap("checkoutButton");
                AndroidHost.Scan("WAVE0001", "qr");
                Assert.Equal("Error code 206", Text("dialogErrorCodeTV"));
                AndroidHost.Tap("dialogOkButton");
                AndroidHost.Back();
            }
            AndroidHost.Tap("menuLayout");
            var row = Enumerable.Range(1, 5).Select(n => Text("titleTextView#" + n)).First(t => t?.StartsWith("Order ") == true);
            AndroidHost.Tap(row);
            Login("1111", false);
            AndroidHost.Tap("WelviTec Center");
            AndroidHost.Tap("orderIdTextView");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is AdminOrderPageView), AndroidHost.Dump());
            return row.Split(' ').Last();
        }

        [Fact]
        public void J21_OrderPageTabsRescanSwapDeviceAndOverrideWithAReason()
        {
            var order = OpenOrder(server);
            Assert.Equal(order, Text("orderIdTextView"));
            Assert.NotNull(AndroidHost.Find("Milk 1L"));
            Assert.NotNull(AndroidHost.Find("Beer 6-pack"));
            AndroidHost.Tap("Interventions");
            Assert.NotNull(AndroidHost.Find("adminOrderIntverventionsRV"));
            AndroidHost.Tap("Products");

            AndroidHost.Tap("Rescan");
            Assert.IsType<com.mivalin.android.core.admin.AdminOrderView>(AndroidHost.TopActivity);
            Assert.Equal("0/1", Text("tvQuantity"));
            AndroidHost.Scan("7290000000015");
            Assert.Equal("1/1", Text("tvQuantity"));
            Assert.Equal("0/1", Text("tvQuantity#2"));
            AndroidHost.Scan("7290000000015");
            Assert.Equal("This item was already scanned", Text("titleTextView"));
            AndroidHost.Tap("dialogOkButton");
            AndroidHost.Scan("7290000000046");
            Assert.Equal("All items were rescanned", Text("titleTextView"));
            AndroidHost.Tap("dialogOkButton");
            AndroidHost.Back();

            AndroidHost.Tap("Swap device");
            var bitmap = ((Android.Graphics.Drawables.BitmapDrawable)((Android.Widget.ImageView)AndroidHost.Find("popupBarcodeIV")).Drawable).Bitmap;
            var lum = new byte[bitmap.Width * bitmap.Height];
            for (int y = 0; y < bitmap.Height; y++) for (int x = 0; x < bitmap.Width; x++) lum[y * bitmap.Width + x] = (byte)(bitmap.GetPixel(x, y) & 0xFF);
            var read = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(new ZXing.RGBLuminanceSource(lum, bitmap.Width, bitmap.Height, ZXing.RGBLuminanceSource.BitmapFormat.Gray8))));
            Assert.Equal("707" + order.PadLeft(10, '0') + "707", read.Text);
            AndroidHost.Tap("popupBarcodeCloseBT");

            AndroidHost.Tap("Override");
            Assert.IsType<ValidationOverrideReasonsView>(AndroidHost.TopActivity);
            AndroidHost.Tap("Scale fault");
            AndroidHost.Tap("overrideNextBtn");
            Assert.Equal("The order was pushed to the POS", Text("titleTextView"));
        }
    }

    // A server whose data has one store: the store selection is skipped, and back from the order list signs out.
    public class OneStoreServer : ServerFixture
    {
        public OneStoreServer() : base(OneStore()) { }
        static string OneStore()
        {
            var d = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDll").Value), "data.json"))).AsObject();
            foreach (var list in new[] { "stores", "carts", "boxes" })
                foreach (var e in d[list].AsArray().Where(e => (long)(e[list == "stores" ? "id" : "storeId"]) != 1).ToList()) d[list].AsArray().Remove(e);
            var file = Path.GetTempFileName();
            File.WriteAllText(file, d.ToJsonString());
            return file;
        }
    }

    [Collection("AdminJobs")]
    public class AdminOneStoreTests : IClassFixture<OneStoreServer>
    {
        readonly OneStoreServer server;
        public AdminOneStoreTests(OneStoreServer server) { this.server = server; }

        [Fact]
        public void J19_ASingleStoreIsSkippedAndBackSignsOut()
        {
            AdminJobTests.Start(server);
            AdminJobTests.Login("1111");
            Assert.IsType<AdminOrderListView>(AndroidHost.TopActivity);
            AndroidHost.Back();
            Assert.IsType<ScanCartView>(AndroidHost.TopActivity);
        }
    }
}
