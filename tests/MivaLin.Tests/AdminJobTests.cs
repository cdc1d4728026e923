/*
 * End-to-end xUnit tests of the app's operator (admin) side: each test drives the app through
 * AndroidHost (taps, typing, scans, Back) against a ServerFixture and asserts on the top activity
 * and on view texts. AdminJobTests also holds the helpers the other classes reuse: Start launches
 * the app and waits for the cart-scan screen, Login fills the password prompt, and OpenOrder
 * builds a shopper order and opens it as admin. Start has to come before Login, and OpenOrder
 * calls Start itself. Each class takes its own fixture through IClassFixture. Subclasses of
 * ServerFixture give the server a rewritten seed file from OneStoreServer.Data. Every class sits
 * in the "AdminJobs" collection, so xUnit runs them one after another rather than in parallel.
 */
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
    // The operator's side from the menu's admin prompt, as the host drives it, against the server stand-in.
    [Collection("AdminJobs")]
    public class AdminJobTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// The fixture instance that xUnit creates once for this class and shares among its tests,
        /// so changes to server data carry over between them.
        /// </summary>
        readonly ServerFixture server;
        public AdminJobTests(ServerFixture server) { this.server = server; }

        /// <summary>
        /// Every test begins here, directly or through OpenOrder. It launches the app and blocks
        /// until ScanCartView is on top, and if it is not, AndroidHost.Dump() becomes the failure
        /// message.
        /// </summary>
        internal static void Start(ServerFixture server)
        {
            server.StartApp();
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is ScanCartView), AndroidHost.Dump());
        }

        // The menu's top (order) row opens the password prompt; the password is typed and confirmed.
        internal static void Login(string password, bool openPrompt = true)
        {
            // Pass openPrompt false when a prompt is already on screen: after a refused password
            // the prompt stays open, and tapping a menu's order row opens it too.
            if (openPrompt) { AndroidHost.Tap("menuLayout"); AndroidHost.Tap("titleTextView#2"); }
            AndroidHost.Type("passwordEditText", password);
            AndroidHost.Tap("dialogOkButton");
        }

        /// <summary>
        /// Gives null when the id is not found or the view is not a TextView, so a failed lookup
        /// shows up as a failing Assert.Equal and does not throw.
        /// </summary>
        internal static string Text(string id) => (AndroidHost.Find(id) as Android.Widget.TextView)?.Text;

        [Fact]
        public void AdminLoginRefusesWrongAndDisabledAndEmptyThenEntersByRoleAndLogsOut()
        {
            // Each password is refused for a different reason taken from the server's data, and
            // the prompt stays open after each refusal, so only the first Login opens it.
            Start(server);
            Login("9999");
            Assert.Equal("Wrong password", Text("invalidPasswordTextView"));
            Login("", false);
            Assert.Equal("Wrong password", Text("invalidPasswordTextView"));
            Login("4444", false);
            Assert.Equal("The user is disabled", Text("invalidPasswordTextView"));
            Login("6666", false);
            Assert.Equal("The password has expired", Text("invalidPasswordTextView"));
            Login("7777", false);   // no role
            Assert.Equal("Please sign in again.", Text("invalidPasswordTextView"));
            // "1111" is accepted and lands on store selection. The menu then greets the signed-in
            // user by name, and logging out returns to the cart-scan screen.
            Login("1111", false);
            Assert.IsType<AdminStoreSelectionView>(AndroidHost.TopActivity);
            AndroidHost.Tap("menuLayout");
            Assert.NotNull(AndroidHost.Find("Hello Ada Admin"));
            AndroidHost.Tap("adminLogOutButton");
            Assert.IsType<ScanCartView>(AndroidHost.TopActivity);

            // Another accepted password lands on SamplingOptionsView instead, so the destination
            // after sign-in follows the user's role and not just acceptance.
            Login("3333");
            Assert.IsType<SamplingOptionsView>(AndroidHost.TopActivity);
        }

        [Fact]
        public void StoresAreListedSearchedAndPickedAndBackSignsOut()
        {
            Start(server);
            // With this user, typing "North" into the search hides "WelviTec Center" and leaves
            // "WelviTec North" to tap.
            Login("2222");
            Assert.NotNull(AndroidHost.Find("WelviTec Center"));
            AndroidHost.Tap("searchImageView");
            AndroidHost.Type("searchTextEdit", "North");
            Assert.Null(AndroidHost.Find("WelviTec Center"));
            AndroidHost.Tap("WelviTec North");
            Assert.IsType<AdminOrderListView>(AndroidHost.TopActivity);
            Assert.Equal("WelviTec North", Text("storeNameTextView"));
            // The first Back returns to store selection and the second signs the admin out to
            // ScanCartView.
            AndroidHost.Back();
            Assert.IsType<AdminStoreSelectionView>(AndroidHost.TopActivity);
            AndroidHost.Back();
            Assert.IsType<ScanCartView>(AndroidHost.TopActivity);
        }

        [Fact]
        public void OrderListFiltersByStatusAndCartSearchesByIdAndARowOpensTheOrder()
        {
            Start(server);
            // Scanning a cart starts a shopper session. However many info dialogs follow, each one
            // is dismissed before the product scan that creates the order.
            AndroidHost.Scan("CART0002");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is MainActivity), AndroidHost.Dump());
            while (AndroidHost.Find("dialogOkButton") != null) AndroidHost.Tap("dialogOkButton");
            AndroidHost.Scan("7290000000015");
            AndroidHost.Tap("menuLayout");
            // Checks menu rows 1 to 5 and takes the first title that starts with "Order ". The
            // null-safe test skips missing rows, and First throws if no row matches. The order id
            // is the last word, so "Order 42" gives "42".
            var row = Enumerable.Range(1, 5).Select(n => Text("titleTextView#" + n)).First(t => t?.StartsWith("Order ") == true);
            var order = row.Split(' ').Last();
            // Tapping the order row opens the password prompt itself, which is why Login skips
            // opening it.
            AndroidHost.Tap(row);
            Login("1111", false);
            AndroidHost.Tap("WelviTec Center");
            Assert.IsType<AdminOrderListView>(AndroidHost.TopActivity);
            Assert.Equal(order, Text("orderIdTextView"));
            // The status filter: one order is counted, no "Pending approval" row is shown, "Paid"
            // hides the order and "In progress" shows it again. Tapping "All" resets the filter
            // before the cart search.
            Assert.Equal("1", Text("orderCountTextView"));
            Assert.Null(AndroidHost.Find("Pending approval"));
            AndroidHost.Tap("Paid");
            Assert.Null(AndroidHost.Find("orderIdTextView"));
            AndroidHost.Tap("In progress");
            Assert.Equal(order, Text("orderIdTextView"));
            AndroidHost.Tap("All");
            // Scanning a cart from AdminScanCartView lists that cart's orders. CART0001 has none
            // and gives the empty-list text, while CART0002 gives the order opened above.
            AndroidHost.Tap("scanCartButton");
            Assert.IsType<AdminScanCartView>(AndroidHost.TopActivity);
            AndroidHost.Scan("CART0001");
            Assert.Equal("No orders found", Text("emptyListTextView"));
            AndroidHost.Tap("scanCartButton");
            AndroidHost.Scan("CART0002");
            Assert.Equal(order, Text("orderIdTextView"));
            // The id search: "999999" empties the list, and so does a single digit the id lacks.
            // For order "12", the first digit of "0123456789" not in it is '0'.
            AndroidHost.Type("searchTextEdit", "999999");
            Assert.Null(AndroidHost.Find("orderIdTextView"));
            Assert.Equal("No orders found", Text("emptyListTextView"));
            AndroidHost.Type("searchTextEdit", "0123456789".First(c => !order.Contains(c)).ToString());
            Assert.Null(AndroidHost.Find("orderIdTextView"));
            AndroidHost.Type("searchTextEdit", order.Substring(0, 1)); // other text of the same length: the list widens again
            Assert.Equal(order, Text("orderIdTextView"));
            // The full id narrows the list to the order, whose row then opens AdminOrderPageView.
            AndroidHost.Type("searchTextEdit", order);
            AndroidHost.Tap("orderIdTextView");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is AdminOrderPageView), AndroidHost.Dump());
        }

        // A shopper order on CART0002 with milk and beer (beer: an age check once validated), at the wave if asked; then the admin
        // signs in from the menu's order row and opens it from the store's order list (store 1's admin action: enter = hijack). Returns the order id.
        internal static string OpenOrder(ServerFixture server, bool validate = false, string cart = "CART0002", string store = "WelviTec Center")
        {
            // A fresh start each time: the scan, the dismissal loop and the menu path match the
            // order-list test above.
            Start(server);
            AndroidHost.Scan(cart);
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is MainActivity), AndroidHost.Dump());
            while (AndroidHost.Find("dialogOkButton") != null) AndroidHost.Tap("dialogOkButton");
            AndroidHost.Scan("7290000000015");
            AndroidHost.Scan("7290000000046");
            // With validate, checking out and scanning the wave's QR code (the "qr" argument to
            // Scan) puts the order at the wave. The method waits for UnApprovedInterventionsView
            // before the admin steps in.
            if (validate)
            {
                AndroidHost.Tap("checkoutButton");
                AndroidHost.Scan("WAVE0001", "qr");
                Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is UnApprovedInterventionsView), AndroidHost.Dump());   // waiting for staff
            }
            AndroidHost.Tap("menuLayout");
            var row = Enumerable.Range(1, 5).Select(n => Text("titleTextView#" + n)).First(t => t?.StartsWith("Order ") == true);
            AndroidHost.Tap(row);
            Login("1111", false);
            // store picks the row on the store-selection screen, and the first order row of that
            // store's list is opened, so the order just made must be the one listed there.
            AndroidHost.Tap(store);
            AndroidHost.Tap("orderIdTextView");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is AdminOrderPageView), AndroidHost.Dump());
            // The id comes from the menu row text and not from the order page, so callers can
            // compare the two.
            return row.Split(' ').Last();
        }

        [Fact]
        public void WavesListABoxReadsItsLiveWeightRebootsAndResets()
        {
            Start(server);
            // The menu's "Waves" entry for WelviTec Center lists its checkout boxes, and box 1 is
            // opened with a live weight of "0".
            Login("1111");
            AndroidHost.Tap("WelviTec Center");
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("Waves");
            Assert.NotNull(AndroidHost.Find("Checkout box 2"));
            AndroidHost.Tap("Checkout box 1");
            Assert.Equal("0", Text("liveWeightTextView"));
            // The box's picture (the stand-in's: one bar a value, max weight then live weight): the second bar is empty before the reading.
            Android.Graphics.Bitmap Image() => ((Android.Graphics.Drawables.BitmapDrawable)((Android.Widget.ImageView)AndroidHost.Find("liveImageView")).Drawable).Bitmap;
            // Compares the low byte of the pixel at (5, 18), the blue channel of Android's ARGB
            // int, before and after the weight is set.
            Assert.Equal(245, Image().GetPixel(5, 18) & 0xFF);
            using (var http = new System.Net.Http.HttpClient()) http.PostAsync(server.Url + "/stub/box/weight?box=WAVE0001&grams=1234", null).Result.EnsureSuccessStatusCode();
            AndroidHost.Tap("liveWeightButton");
            // The reading shows grams divided by 1000: 1234 becomes "1.234".
            Assert.Equal("1.234", Text("liveWeightTextView"));
            Assert.Equal(40, Image().GetPixel(5, 18) & 0xFF);
            // Reboot and scale reset both answer with the same "Wave restarted" dialog, and after
            // the reset the live weight reads "0" again.
            AndroidHost.Tap("rebootWaveButton");
            Assert.Equal("Wave restarted", Text("titleTextView"));
            AndroidHost.Tap("dialogOkButton");
            AndroidHost.Tap("resetScaleButton");
            Assert.Equal("Wave restarted", Text("titleTextView"));
            AndroidHost.Tap("dialogOkButton");
            Assert.Equal("0", Text("liveWeightTextView"));
            // Back from the box returns to the box list, which still shows box 1.
            AndroidHost.Back();
            Assert.IsType<OperatorBoxListView>(AndroidHost.TopActivity);
            Assert.NotNull(AndroidHost.Find("Checkout box 1"));
        }
    }

    // Each job below changes the server's data (an order on CART0002, a password): each class has a server of its own.
    [Collection("AdminJobs")]
    public class AdminOrderPageTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public AdminOrderPageTests(ServerFixture server) { this.server = server; }
        [Fact]
        public void OrderPageTabsRescanSwapDeviceAndOverrideWithAReason()
        {
            // OpenOrder without validation: the page shows the id from the menu row and both
            // products, and the Interventions tab shows its list.
            var order = AdminJobTests.OpenOrder(server);
            Assert.Equal(order, AdminJobTests.Text("orderIdTextView"));
            Assert.NotNull(AndroidHost.Find("Milk 1L"));
            Assert.NotNull(AndroidHost.Find("Beer 6-pack"));
            AndroidHost.Tap("Interventions");
            Assert.NotNull(AndroidHost.Find("adminOrderIntverventionsRV"));
            AndroidHost.Tap("Products");

            AndroidHost.Tap("Rescan");
            // Rescan shows one "scanned/required" quantity per row. Scanning the milk fills the
            // first row to "1/1" and leaves the second at "0/1", a second milk scan is refused as
            // already scanned, and the beer completes the rescan.
            Assert.IsType<com.mivalin.android.core.admin.AdminOrderView>(AndroidHost.TopActivity);
            Assert.Equal("0/1", AdminJobTests.Text("tvQuantity"));
            AndroidHost.Scan("7290000000015");
            Assert.Equal("1/1", AdminJobTests.Text("tvQuantity"));
            Assert.Equal("0/1", AdminJobTests.Text("tvQuantity#2"));
            AndroidHost.Scan("7290000000015");
            Assert.Equal("Item already scanned", AdminJobTests.Text("titleTextView"));
            AndroidHost.Tap("dialogOkButton");
            AndroidHost.Scan("7290000000046");
            Assert.Equal("All items rescanned", AdminJobTests.Text("titleTextView"));
            AndroidHost.Tap("dialogOkButton");
            AndroidHost.Back();

            AndroidHost.Tap("Swap device");
            // The swap-device popup's QR image is read back pixel by pixel.
            var bitmap = ((Android.Graphics.Drawables.BitmapDrawable)((Android.Widget.ImageView)AndroidHost.Find("popupBarcodeIV")).Drawable).Bitmap;
            var lum = new byte[bitmap.Width * bitmap.Height];
            // Takes the low byte of each ARGB pixel as a Gray8 luminance value, one byte per pixel
            // in row-major order (index y * width + x), which is the layout RGBLuminanceSource
            // expects.
            for (int y = 0; y < bitmap.Height; y++) for (int x = 0; x < bitmap.Width; x++) lum[y * bitmap.Width + x] = (byte)(bitmap.GetPixel(x, y) & 0xFF);
            // ZXing binarizes the luminance and decodes a QR code. decode throws if no code is
            // found, which fails the test.
            var read = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(new ZXing.RGBLuminanceSource(lum, bitmap.Width, bitmap.Height, ZXing.RGBLuminanceSource.BitmapFormat.Gray8))));
            // The expected text is the order id padded with zeros to 10 digits between two "707"
            // marks, so order "42" gives "7070000000042707".
            Assert.Equal("707" + order.PadLeft(10, '0') + "707", read.Text);
            AndroidHost.Tap("popupBarcodeCloseBT");

            // Override asks for a reason on ValidationOverrideReasonsView, and choosing one and
            // going on sends the order.
            AndroidHost.Tap("Override");
            Assert.IsType<ValidationOverrideReasonsView>(AndroidHost.TopActivity);
            AndroidHost.Tap("Scale fault");
            AndroidHost.Tap("overrideNextBtn");
            Assert.Equal("Order sent", AdminJobTests.Text("titleTextView"));
        }
    }

    [Collection("AdminJobs")]
    public class AdminLookupTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public AdminLookupTests(ServerFixture server) { this.server = server; }

        [Fact]
        public void AStoreWhoseAdminActionIsEditLooksTheOrderUp()
        {
            // Uses CART0101 and WelviTec North, a store whose admin action is edit. The test
            // checks that the order page still opens with status "Active" and the beer line.
            var order = AdminJobTests.OpenOrder(server, cart: "CART0101", store: "WelviTec North");
            Assert.Equal(order, AdminJobTests.Text("orderIdTextView"));
            Assert.Equal("Active", AdminJobTests.Text("orderStatusTextView"));
            Assert.NotNull(AndroidHost.Find("Beer 6-pack"));
        }
    }

    [Collection("AdminJobs")]
    public class AdminEditOrderTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public AdminEditOrderTests(ServerFixture server) { this.server = server; }
        [Fact]
        public void EditOrderScansOverridesAPriceDeletesAddsACartAndLeavingReturnsToTheOrderPage()
        {
            // "Edit order" reopens the order's items in the shopper's MainActivity. The third
            // product, bread, brings the counter to "3".
            AdminJobTests.OpenOrder(server);
            AndroidHost.Tap("Edit order");
            Assert.IsType<MainActivity>(AndroidHost.TopActivity);
            AndroidHost.Scan("7290000000022");
            Assert.Equal("3", AdminJobTests.Text("tvCartCounter"));
            // Swiping a row reveals its underlay buttons: the second sets a new price, replacing
            // 9.50 with 5.00.
            AndroidHost.Swipe("Bread");
            AndroidHost.Tap("underlay#2");   // price override
            Assert.Equal("9.50 ₪", AdminJobTests.Text("currentPriceValueTextView"));
            AndroidHost.Type("newPriceValueEditText", "5");
            AndroidHost.Tap("confirmButton");
            Assert.Equal("5.00 ₪", AdminJobTests.Text("itemPrice"));
            AndroidHost.Tap("Milk 1L");
            AndroidHost.Swipe("Milk 1L");
            AndroidHost.Tap("underlay#1");   // delete
            Assert.Equal("2", AdminJobTests.Text("tvCartCounter"));
            AndroidHost.Tap("menuLayout");
            // Scanning CART0001 under "Manage carts" adds a second cart row.
            AndroidHost.Tap("Manage carts");
            AndroidHost.Scan("CART0001", "qr");
            Assert.Equal("2", AdminJobTests.Text("rowNumber#2"));
            // Two Backs leave the editor for the order page.
            AndroidHost.Back();
            AndroidHost.Back();
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is AdminOrderPageView), AndroidHost.Dump());
            Assert.NotNull(AndroidHost.Find("Bread"));
            Assert.Null(AndroidHost.Find("Milk 1L"));
            // 34.90 is beer plus the overridden bread at 5.00, with the milk deleted. The other
            // tests' totals, 6.90 for milk alone and 49.30 = 36.80 + 12.50, put beer at 29.90.
            Assert.Equal("34.90 ₪", AdminJobTests.Text("orderTotalTextView"));
        }
    }

    [Collection("AdminJobs")]
    public class AdminRemoveAllCartsTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public AdminRemoveAllCartsTests(ServerFixture server) { this.server = server; }
        [Fact]
        public void EditingAnOrderRemoveAllTakesEveryCartOffAndLeavingNeedsOneAgain()
        {
            AdminJobTests.OpenOrder(server);
            AndroidHost.Tap("Edit order");
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("Manage carts");
            // Removing all carts needs a confirmation, then the test waits until no cart row is
            // left.
            AndroidHost.Tap("removeAllCartsButton");
            AndroidHost.Tap("dialogOkButton");
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.Find("rowNumber") == null), AndroidHost.Dump());
            // Leaving the editor with no cart is refused, and an error dialog with the asserted
            // code appears.
            AndroidHost.Back();
            Assert.Equal("Error code 30012", AdminJobTests.Text("dialogErrorCodeTV"));
        }
    }

    [Collection("AdminJobs")]
    public class AdminApproveTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public AdminApproveTests(ServerFixture server) { this.server = server; }
        [Fact]
        public void AnOperatorApprovesTheAgeCheckAndTheShopperMovesOnToPayment()
        {
            // With validate the order is at the wave and its status reads "Validated". The
            // Interventions tab shows the age check.
            AdminJobTests.OpenOrder(server, true);
            Assert.Equal("Validated", AdminJobTests.Text("orderStatusTextView"));
            AndroidHost.Tap("Interventions");
            Assert.Equal("Age restriction 18+", AdminJobTests.Text("interventionTopTitle"));
            // Approving marks the intervention "Done" and disables its yes button, so it cannot be
            // approved twice.
            AndroidHost.Tap("intervention_age_yesBT");
            Assert.Equal("Done", AdminJobTests.Text("inteventionOverlayContent"));
            Assert.False(AndroidHost.Find("intervention_age_yesBT").Enabled);
            AndroidHost.Back();
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("adminLogOutButton");
            // Back in the shopper's flow the order no longer waits for staff: on to payment.
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is PaymentOptionsView), AndroidHost.Dump());
        }
    }

    [Collection("AdminJobs")]
    public class AdminRemoveTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public AdminRemoveTests(ServerFixture server) { this.server = server; }
        [Fact]
        public void AnOperatorRemovesTheFlaggedItem()
        {
            // Declining the age check offers the flagged item, the beer, and the top button
            // removes it with no error dialog.
            AdminJobTests.OpenOrder(server, true);
            AndroidHost.Tap("Interventions");
            AndroidHost.Tap("intervention_age_noBT");
            Assert.Equal("Beer 6-pack", AdminJobTests.Text("interventionTitle"));
            AndroidHost.Tap("interventionTopButton");
            Assert.Null(AndroidHost.Find("dialogErrorCodeTV"));
            AndroidHost.Back();
            // The total drops to the milk alone, and reopening the order shows the age check
            // settled.
            Assert.Equal("6.90 ₪", AdminJobTests.Text("orderTotalTextView"));
            AndroidHost.Tap("orderIdTextView");
            AndroidHost.Tap("Interventions");
            Assert.Equal("Done", AdminJobTests.Text("inteventionOverlayContent"));   // the removal settled the age check
        }
    }

    // A server whose stores' admin service is inactive: an item removal answers warning 203 for the operator to confirm.
    public class InactiveAdminServiceServer : ServerFixture
    {
        /// <summary>
        /// Starts from the full seed data, since Data applies only the given change and the
        /// one-store filtering lives in OneStoreServer's constructor, and it flags every store.
        /// </summary>
        public InactiveAdminServiceServer() : base(OneStoreServer.Data(d => { foreach (var store in d["stores"].AsArray()) store["adminServiceInactive"] = true; })) { }
    }

    [Collection("AdminJobs")]
    public class AdminReleaseTests : IClassFixture<InactiveAdminServiceServer>
    {
        readonly InactiveAdminServiceServer server;
        public AdminReleaseTests(InactiveAdminServiceServer server) { this.server = server; }
        [Fact]
        public void DecliningTheRemovalWhileTheAdminServiceIsInactiveReleasesTheOrder()
        {
            // The same decline-and-remove path as AdminRemoveTests, but the server answers with
            // the inactive-service warning. Choosing cancel (the control id is spelled as the
            // layout has it) releases the order.
            AdminJobTests.OpenOrder(server, true);
            AndroidHost.Tap("Interventions");
            AndroidHost.Tap("intervention_age_noBT");
            AndroidHost.Tap("interventionTopButton");
            Assert.Equal("The admin service is not active right now.", AdminJobTests.Text("descriptionTextView"));
            AndroidHost.Tap("dialogCnacelButton");
            // The splash screen finds the device without an order: the release went through.
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is ScanCartView), AndroidHost.Dump());
        }
    }

    [Collection("AdminJobs")]
    public class AdminUtilityTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        public AdminUtilityTests(ServerFixture server) { this.server = server; }
        [Fact]
        public void LanguageAndChangePasswordRefusingMismatchAndWrongOldThenSigningInWithTheNewOneAndChangeServer()
        {
            AdminJobTests.Start(server);
            // The language row shows the current language; tapping it opens the dropdown, where
            // English is chosen. On reopening the menu, the dropdown's first child shows
            // "English".
            AdminJobTests.Login("1111");
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("עברית");     // the language row's dropdown; WelviTec has one currency, so no currency row
            AndroidHost.Tap("English");
            AndroidHost.Tap("menuLayout");
            Assert.Equal("English", (AndroidHost.Find("dropdownView") as Android.Views.ViewGroup)?.GetChildAt(0) is Android.Widget.TextView t ? t.Text : null);
            Assert.Null(AndroidHost.Find("Currency"));
            AndroidHost.Tap("Change password");
            // The new passwords are compared first: with the old password right and the repeat
            // wrong, the mismatch message appears. The repeat is then fixed and the old password
            // made wrong.
            AndroidHost.Type("changePasswordExistingET", "1111");
            AndroidHost.Type("changePasswordNewPassET", "5555");
            AndroidHost.Type("changePasswordRepeatET", "5556");
            AndroidHost.Tap("dialogOkButton");
            Assert.Equal("The passwords do not match", AdminJobTests.Text("changePassword_mismatch"));
            AndroidHost.Type("changePasswordRepeatET", "5555");
            AndroidHost.Type("changePasswordExistingET", "9999");
            AndroidHost.Tap("dialogOkButton");
            Assert.Equal("The current password is incorrect", AdminJobTests.Text("changePassword_invalidPassword"));
            // With all three fields right the dialog closes, so its old-password field is gone.
            AndroidHost.Type("changePasswordExistingET", "1111");
            AndroidHost.Tap("dialogOkButton");
            Assert.Null(AndroidHost.Find("changePasswordExistingET"));
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("adminLogOutButton");
            // The change is stored on the server: the old password is now refused and the new one
            // signs in. This is why the class has a server of its own.
            AdminJobTests.Login("1111");
            Assert.Equal("Wrong password", AdminJobTests.Text("invalidPasswordTextView"));
            AdminJobTests.Login("5555", false);
            Assert.IsType<AdminStoreSelectionView>(AndroidHost.TopActivity);
            AndroidHost.Tap("menuLayout");
            // "Change server" opens SettingsActivity.
            AndroidHost.Tap("Change server");
            Assert.IsType<SettingsActivity>(AndroidHost.TopActivity);
        }
    }

    // A server whose data has one store: the store selection is skipped, and back from the order list signs out.
    public class OneStoreServer : ServerFixture
    {
        public OneStoreServer() : base(Data(d =>
        {
            // Removes "stores" entries whose id is not 1, and "carts" and "boxes" entries whose
            // storeId is not 1. Matches are copied with ToList first so Remove does not change the
            // array being enumerated.
            foreach (var list in new[] { "stores", "carts", "boxes" })
                foreach (var e in d[list].AsArray().Where(e => (long)(e[list == "stores" ? "id" : "storeId"]) != 1).ToList()) d[list].AsArray().Remove(e);
        })) { }
        // The server's seed data with a change, in a file of its own.
        internal static string Data(System.Action<JsonObject> change)
        {
            // The seed file is data.json in the folder of the server assembly, whose path comes
            // from the test assembly's "ServerDll" metadata attribute. First throws if that
            // attribute is missing.
            var d = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDll").Value), "data.json"))).AsObject();
            change(d);
            // Each call writes to a new temporary file. Its path is what the fixture's base
            // constructor receives.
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
        public void ASingleStoreIsSkippedAndBackSignsOut()
        {
            AdminJobTests.Start(server);
            // With one store left, sign-in goes straight to that store's order list, and Back
            // signs out to ScanCartView.
            AdminJobTests.Login("1111");
            Assert.IsType<AdminOrderListView>(AndroidHost.TopActivity);
            AndroidHost.Back();
            Assert.IsType<ScanCartView>(AndroidHost.TopActivity);
        }
    }

    // A backend without the v5 admin service (it answers "not found"): the sign-in falls back to become-admin.
    public class OldAuthServer : ServerFixture { public OldAuthServer() : base(OneStoreServer.Data(d => d["config"]["adminAuthV5"] = false)) { } }

    [Collection("AdminJobs")]
    public class AdminOldAuthTests : IClassFixture<OldAuthServer>
    {
        readonly OldAuthServer server;
        public AdminOldAuthTests(OldAuthServer server) { this.server = server; }

        [Fact]
        public void WithoutV5AuthTheLoginFallsBackToBecomeAdmin()
        {
            AdminJobTests.Start(server);
            // With adminAuthV5 off in the config, the "1111" sign-in still reaches store
            // selection.
            AdminJobTests.Login("1111");
            Assert.IsType<AdminStoreSelectionView>(AndroidHost.TopActivity);
        }
    }

    // A backend without the mobile-configuration service: the app reads the category list, where department sale is on (store 1
    // allows it); own bags are on in its configuration.
    public class OldConfigServer : ServerFixture { public OldConfigServer() : base(OneStoreServer.Data(d => { d["missingRoutes"] = new JsonArray("/services/v4/mobile/configuration"); d["config"]["useOwnPackages"] = true; })) { } }

    [Collection("AdminJobs")]
    public class AdminDepartmentSaleTests : IClassFixture<OldConfigServer>
    {
        readonly OldConfigServer server;
        public AdminDepartmentSaleTests(OldConfigServer server) { this.server = server; }

        [Fact]
        public void EditOwnBagsListsTheStoresBagsAndAddsOne()
        {
            // Uses CART0001 on this server and reads the item counter before the bags are edited,
            // so the count after can be compared.
            AdminJobTests.OpenOrder(server, cart: "CART0001");
            AndroidHost.Tap("Edit order");
            var count = int.Parse(AdminJobTests.Text("tvCartCounter"));
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("Edit owned bags");
            Assert.Equal("Plastic bag", AdminJobTests.Text("tvItemName#1"));
            // The second bag row's add button sets its quantity selector to "1". After Back the
            // cart counter is one higher than before.
            AndroidHost.Tap("addButton#2");
            Assert.Equal("1", (AndroidHost.Find("quantitySelector#2") as Android.Widget.Button)?.Text);
            Assert.False(AndroidHost.Find("doneButton").Enabled);   // the order was never validated: nothing to confirm, back returns
            AndroidHost.Back();
            Assert.IsType<MainActivity>(AndroidHost.TopActivity);
            Assert.Equal((count + 1).ToString(), AdminJobTests.Text("tvCartCounter"));
        }
        [Fact]
        public void EditOrderSellsByDepartmentWithAPrice()
        {
            AdminJobTests.OpenOrder(server);
            AndroidHost.Tap("Edit order");
            // Selling by department: manual entry, the department picked through autocomplete on
            // "Bak", and price 12.5.
            AndroidHost.Tap("ManualBarcodeButton");
            AndroidHost.Tap("departmentLayout");
            AndroidHost.Type("autocompleteTextView", "Bak");
            AndroidHost.Tap("01 - Bakery");
            AndroidHost.Type("priceEditText", "12.5");
            AndroidHost.Tap("manualButtonApproveBT#2");
            AndroidHost.Back();
            Assert.True(AndroidHost.RunUntil(() => AndroidHost.TopActivity is AdminOrderPageView), AndroidHost.Dump());
            Assert.NotNull(AndroidHost.Find("Bakery"));
            // The department line adds to the milk and beer: 36.80 + 12.50 = 49.30.
            Assert.Equal("49.30 ₪", AdminJobTests.Text("orderTotalTextView"));
        }
    }
}
