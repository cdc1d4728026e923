/*
 * Drives the app's service agents end to end against the stub server that ServerFixture starts,
 * with one shared server instance for every class in the "server" collection. Each test runs the
 * base constructor, which replays the app's setup registrations into the process-wide
 * SmartResolver and points the app at the fixture's URL. The helpers chain as the app does: SignIn
 * makes a fresh device and clears the current order, Call resolves an agent and captures what its
 * callback gets, Order also stores the answered order as the current one, and ShopperOrder builds
 * a priced order on a cart. Stub posts to the server's test-only routes to set a box's weight or
 * mark an order paid. Data a test writes, such as carts held by orders, stays on the server for
 * later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using com.mivalin.android.core.sdk.Tools;
using com.mivalin.android.Sampling;
using com.mivalin.devices.api;
using com.mivalin.ext.WelviTec.core;
using com.mivalin.payment.PaymentTower.core;
using com.mivalin.Sampling.core;
using MivaLin.ServiceAgent;
using Shared;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Model;
using Xunit;
#pragma warning disable CS0618 // the app still resolves its obsolete agents

namespace MivaLin.Tests
{
    /// <summary>
    /// Binds the "server" collection to ServerFixture, so xUnit creates one server for all classes
    /// marked with this collection and disposes it after the last of them.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }

    // The app's own service agents, resolved as the app resolves them, against stubs/Server on a free loopback port.
    [Collection("server")]
    public abstract class ServerAgentTestBase
    {
        /// <summary>
        /// The shared fixture, kept so Stub can build URLs from its address.
        /// </summary>
        protected readonly ServerFixture server;

        /// <summary>
        /// xUnit builds a new test class instance for each test, so this whole registration runs
        /// again before every test and overwrites what an earlier test left in SmartResolver.
        /// </summary>
        protected ServerAgentTestBase(ServerFixture server)
        {
            this.server = server;
            // The registrations the app's early setup and Setup make for HTTP, then the server address as the Settings screen saves it.
            new WelviTecCoreEarlySetup().Initialize();
            new WelviTecBaseSetup().Initialize();
            // Registered as factories, while the cart types configuration below is registered as
            // one instance.
            SmartResolver.RegisterType<IHttpMassegeHandlerProvider>(() => new AndroidHttpMassegeHandlerProvider());
            SmartResolver.RegisterType<INetworkExceptionResolver>(() => new AndroidNetworkExceptionResolver());
            SmartResolver.RegisterSingleton<ICartTypesConfiguration>(new CartTypesConfiguration());
            // The app's AndroidLanguageUtil needs a started Application (no Android host here): texts stay their keys.
            SmartResolver.RegisterSingleton(SharedCoreTests.Fake.Of<ILanguageUtil>((m, a) => m.Name == "LocalizedString" ? a[0] : null));
            // The contract, agent and handler registrations come after the HTTP and language
            // registrations above, matching the order the comment above describes for the app's
            // setup.
            SmartResolver.GetInstance<ISetupContract>().Register();
            SmartResolver.GetInstance<ISetupServiceAgent>().Register();
            SmartResolver.GetInstance<ISetupActionHandler>().Register();
            new SamplingSetup().Initialize();
            new PaymnetTowerBaseSetup().initialize();
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetServerIp(server.Url);
        }

        // Resolves the agent, lets init give it its callback, runs it and returns what the callback got.
        protected static async Task<T> Call<TAgent, T>(Action<TAgent, Action<T>> init) where TAgent : class, IServiceAgentBase
        {
            // Each call resolves a new agent from SmartResolver, so state set by init does not
            // carry over between calls.
            var agent = SmartResolver.GetInstance<TAgent>();
            // Stays default(T), for example null or 0, if Execute finishes without the callback
            // running.
            T result = default;
            init(agent, r => result = r);
            // A server warning or error is thrown from here, so the caller sees an exception and
            // no result. Tests catch it with Assert.Throws.
            await agent.Execute();
            return result;
        }

        // An agent that answers an order; the order becomes the current one, as the app's order handlers keep it.
        protected static async Task<SmartOrder> Order<TAgent>(Action<TAgent, Action<SmartOrder, Shopper>> init) where TAgent : class, IServiceAgentBase
        {
            // Adapts the two-argument order callback to Call by keeping the order and dropping the
            // Shopper.
            var order = await Call<TAgent, SmartOrder>((a, done) => init(a, (o, s) => done(o)));
            // Reached only when the agent succeeds; a thrown warning leaves the previous current
            // order in place.
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
            return order;
        }

        // Signs a new device in through the app's sign-in handler (it keeps the device; the agent keeps the token).
        protected static async Task<Device> SignIn()
        {
            var handler = SmartResolver.GetInstance<ISignInActionHandler>();
            // A new random uuid each time, so every SignIn registers a device the server has not
            // seen. Its order history starts empty.
            handler.Initialize(new SignInData("4.2.0", Guid.NewGuid().ToString("N"), DeviceType.Android));
            await handler.ExecuteAsync();
            // Clears any order an earlier step made current, so the new device starts without one.
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(null);
            // The handler stores the signed-in device in the lifecycle manager, and this reads it
            // back from there.
            return SmartResolver.GetInstance<IApplicationLifecycleManager>().GetDevice();
        }

        // A signed-in shopper's order on the cart, holding the items; the configuration is loaded as the splash screen loads it.
        protected static async Task<SmartOrder> ShopperOrder(string cart, params string[] barcodes)
        {
            await SignIn();
            // Configuration is read after sign-in because the configuration routes need the token
            // that sign-in leaves with the agent.
            var config = await Call<IMobileConfigurationServiceAgent, SmartAppConfiguration>((a, done) => a.initialize(done));
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetAppConfiguration(config);
            // Scanning the cart with Add opens the order. Each barcode is then added with quantity
            // 1, and the server's answer replaces the order, so the returned order holds every
            // item.
            var order = await Order<IScanCartServiceAgent>((a, cb) => a.Initialize(new SmartBarcode(cart, BarcodeType.Code128), ScanCartAction.Add, cb));
            foreach (var barcode in barcodes)
                order = await Order<IAddScannedItemServiceAgent>((a, cb) => a.Initialize(order.id, barcode, new BarcodeEntryMethod(), 1, cb));
            return order;
        }

        /// <summary>
        /// Here, wave is the barcode of the validation box, such as WAVE0001. A validation warning
        /// is thrown; a validation result, passed or failed, comes back as the current order.
        /// </summary>
        protected static Task<SmartOrder> Validate(SmartOrder order, string wave, int cartNumber = 1) =>
            Order<IOrderValidateServiceAgent>((a, cb) => a.Initialize(order.id, wave, cartNumber, false, cb));

        /// <summary>
        /// Posts an empty body and ignores the response, so a stub route that fails only shows up
        /// later, in the test's own assertions.
        /// </summary>
        protected Task Stub(string pathAndQuery) => new HttpClient().PostAsync(server.Url + pathAndQuery, null);
    }

    public class SignInAgentTests : ServerAgentTestBase
    {
        public SignInAgentTests(ServerFixture server) : base(server) { }

        [Fact]
        public async Task SignInGivesTheDeviceAndATokenTheConfigurationRoutesAccept()
        {
            // The device must come back with a server-assigned id and a uuid, which later calls
            // use as the member id.
            var device = await SignIn();
            Assert.True(device.id > 0);
            Assert.False(string.IsNullOrEmpty(device.uuid));

            var mobile = await Call<IMobileConfigurationServiceAgent, SmartAppConfiguration>((a, done) => a.initialize(done));
            var app = await Call<IAppConfigurationServiceAgent, SmartAppConfiguration>((a, done) => a.initialize(done));
            var v1 = await Call<IAppConfigurationV1ServiceAgent, SmartAppConfiguration>((a, done) => a.initialize(done));
            // All three configuration agents must read the same configuration: at most 2 carts and
            // a 15-second validation timeout.
            foreach (var config in new[] { mobile, app, v1 })
            {
                Assert.Equal(2, config.userFlowConfiguration.maxCartNum);
                Assert.Equal(15, config.userFlowConfiguration.validationTimeoutSec);
            }

            // A token the server does not know is a 401 (the app then refreshes it at /security/login).
            SmartHttpClient.setAuthentication("Bearer", "stale");
            // With a token the server doesn't know, the agent throws, and the code is the
            // user-not-authorized one rather than a generic HTTP code.
            var stale = await Assert.ThrowsAnyAsync<SmartException>(() => Call<IMobileConfigurationServiceAgent, SmartAppConfiguration>((a, done) => a.initialize(done)));
            Assert.Equal(SmartException.UserNotAuthorizedSmartExceptionCode, stale.code);
            var refresh = SmartResolver.GetInstance<IRefreshTokenServiceAgent>();
            // No callback is needed, because the refreshed token is kept by the agent layer for
            // the calls that follow.
            refresh.initialize(device.uuid, null);
            await refresh.Execute();
            // The same configuration call succeeds again after the refresh, which shows the new
            // token is in use.
            Assert.NotNull(await Call<IMobileConfigurationServiceAgent, SmartAppConfiguration>((a, done) => a.initialize(done)));
        }
    }
    public class OrderAgentTests : ServerAgentTestBase
    {
        public OrderAgentTests(ServerFixture server) : base(server) { }

        [Fact]
        public async Task TheServerPricesScannedItemsAndTheOrderConvertersReadItBack()
        {
            var device = await SignIn();
            // Scanning an unheld cart opens an Active order in store 1 with that cart as its only
            // cart.
            var order = await Order<IScanCartServiceAgent>((a, cb) => a.Initialize(new SmartBarcode("CART0001", BarcodeType.Code128), ScanCartAction.Add, cb));
            Assert.Equal(OrderStatus.Active, order.status);
            Assert.Equal(1, order.store.id);
            Assert.Equal("CART0001", order.carts.Single().barcode);

            // Validating the customer sets the device's uuid as the order's member id.
            order = await Order<IValidateCustomerServiceAgent>((a, cb) => a.Initialize(device.uuid, device.id, null, cb));
            Assert.Equal(device.uuid, order.memberId);

            // Only the second add's answer is kept; it already includes both lines.
            await Order<IAddScannedItemServiceAgent>((a, cb) => a.Initialize(order.id, "7290000000015", new BarcodeEntryMethod(), 2, cb));
            order = await Order<IAddScannedItemServiceAgent>((a, cb) => a.Initialize(order.id, "7290000000053", new BarcodeEntryMethod(), 3, cb));
            // Worked total: 2 milks at 6.9 give 13.8, plus 3 chocolates at the 3-for-12 deal give
            // 25.8, with 3 of discount and 2 + 3 = 5 items.
            Assert.Equal(6.9 * 2 + 12, order.totalPrice, 2);   // chocolate 3 for 12
            Assert.Equal(3, order.totalDiscount, 2);
            Assert.Equal(5, order.totalItems);
            Assert.Equal(2, order.items.Single(i => i.scannedBarcode == "7290000000015").quantity);

            // A barcode with linked items is answered by a warning that lists the linked barcodes.
            // The order is not changed, so the current order stays the one priced above.
            var linked = await Assert.ThrowsAsync<LinkedItemSmartWarning>(() => Order<IAddScannedItemServiceAgent>((a, cb) => a.Initialize(order.id, "7290000000077", new BarcodeEntryMethod(), 1, cb)));
            Assert.Equal(new[] { "7290000000084", "7290000000091" }, linked.items.Select(i => i.barcode));

            var milk = new BarcodeParameters(new SmartBarcode("7290000000015", BarcodeType.Code128), new BarcodeEntryMethod(), 1);
            // Removes one milk of the two: 6.9 + 12 = 18.9.
            order = await Order<IRemoveMultipleItemsServiceAgent>((a, cb) => a.Initialize(order.id, new List<BarcodeParameters> { milk }, false, cb));
            Assert.Equal(6.9 + 12, order.totalPrice, 2);

            // A bag added on the device is synced with the whole item list: the server holds that list, not twice the items.
            var bag = (await Call<IGetBagsServiceAgent, List<ScannedItem>>((a, done) => a.Initialize(done, 1))).First();
            bag.quantity = 1;
            order.items.Add(bag);
            // The whole list is sent, both the existing lines and the bag. Items become 1 + 3 + 1
            // = 5 and the price becomes 18.9 + 0.1 = 19.0.
            order = await Order<IOrderSyncServiceAgent>((a, cb) => a.Initialize(order.id, order.items, cb));
            Assert.Equal(5, order.totalItems);
            Assert.Equal(6.9 + 12 + 0.1, order.totalPrice, 2);

            var bakery = (await Call<IGetDepartmentsServiceAgent, List<Department>>((a, done) => a.Initialize(done))).First(d => d.saleable);
            // Adds a 4.5 open-price item to the first saleable department. The answer isn't
            // assigned, so order still holds the synced list used to find the milk line.
            await Order<IAddDepartmentItemServiceAgent>((a, cb) => a.Initialize(order.id, bakery.id, 4.5, new BarcodeEntryMethod(), cb));
            var milkLine = order.items.Single(i => i.scannedBarcode == "7290000000015");
            // Overriding the milk from 6.9 to 5 gives 5 + 12 + 0.1 + 4.5 = 21.6. The 4.5 item
            // shows up here because the server answers with the whole order.
            order = await Order<IPriceOverrideServiceAgent>((a, cb) => a.Initialize(order.id, milkLine, 5, cb));
            Assert.Equal(5 + 12 + 0.1 + 4.5, order.totalPrice, 2);

            // A lookup by device id alone finds the same order. It has 6 items: 1 milk, 3
            // chocolates, the bag and the department item.
            var looked = await Order<IOrderLookupServiceAgent>((a, cb) => a.Initialize(null, device.id, cb));
            Assert.Equal(order.id, looked.id);
            Assert.Equal(6, looked.totalItems);
            // The linked-item map is keyed by the barcode that has the links, and its value is the
            // same pair the earlier warning listed.
            var links = await Call<IGetLinkedItemServiceAgent, Dictionary<string, string[]>>((a, done) => a.Initialize(order.id, done));
            Assert.Equal(new[] { "7290000000084", "7290000000091" }, links["7290000000077"]);
        }
    }

    public class CartAgentTests : ServerAgentTestBase
    {
        public CartAgentTests(ServerFixture server) : base(server) { }

        [Fact]
        public async Task CartsAreFoundAttachedOnceHeldByOneOrderAndRemoved()
        {
            await SignIn();
            // The cart lookup returns the cart's type and its tare in kilograms.
            var cart = await Call<IGetCartServiceAgent, Cart>((a, done) => a.Initialize("BASK0002", done));
            Assert.Equal(CartType.Basket, cart.type);
            Assert.Equal(0.5, cart.weight);   // kg
            // An unknown barcode is an error with the cart-not-found code, not a null cart.
            var missing = await Assert.ThrowsAnyAsync<SmartException>(() => Call<IGetCartServiceAgent, Cart>((a, done) => a.Initialize("NOCART", done)));
            Assert.Equal(SmartException.CartNotFoundExceptionCode, missing.code);

            var scan = new SmartBarcode("CART0002", BarcodeType.Code128);
            var order = await Order<IScanCartServiceAgent>((a, cb) => a.Initialize(scan, ScanCartAction.Add, cb));
            // The same cart again: the warning the client knows as "cart in use" carries this order back.
            var again = await Assert.ThrowsAsync<OrderSmartWarning>(() => Order<IScanCartServiceAgent>((a, cb) => a.Initialize(scan, ScanCartAction.Add, cb)));
            Assert.Equal(ErrorCode.SCAN_CART_IN_USE, again.code);
            Assert.Equal(order.id, again.smartOrder.id);

            // A second device, while the first device's order still holds the cart.
            await SignIn();
            // For another device, the scan fails with cart-already-exists instead of the in-use
            // warning the owning device gets.
            var taken = await Assert.ThrowsAnyAsync<SmartException>(() => Order<IScanCartServiceAgent>((a, cb) => a.Initialize(scan, ScanCartAction.Add, cb)));
            Assert.Equal(SmartException.CartAlreadyExistsExceptionCode, taken.code);

            // The cart id is nullable on the model, hence Value; an attached cart has one.
            var removed = await Order<IRemoveCartServiceAgent>((a, cb) => a.Initialize(order.id, order.carts[0].id.Value, false, cb));
            Assert.Empty(removed.carts);
        }
    }
    public class ValidationAgentTests : ServerAgentTestBase
    {
        public ValidationAgentTests(ServerFixture server) : base(server) { }

        [Fact]
        public async Task TheBoxWeighsTheOrderAndTheCartWarningsCarryTheOrder()
        {
            var order = await ShopperOrder("BASK0001", "7290000000015", "7290000000022");   // basket 500 g, milk 1040 g, bread 750 g
            // The finally step runs even when an assertion fails. It posts the box with no weight,
            // so no weight set here is left on the shared server for later tests.
            try
            {
                // A basket barcode given as the box is refused with INVALID_CART, and the warning
                // carries the order back.
                var notABox = await Assert.ThrowsAsync<OrderSmartWarning>(() => Validate(order, "BASK0002"));
                Assert.Equal(ErrorCode.INVALID_CART, notABox.code);
                Assert.Equal(order.id, notABox.smartOrder.id);

                // 500 g is the basket alone, so the server sees a box it knows is empty.
                await Stub("/stub/box/weight?box=WAVE0001&grams=500");
                var empty = await Assert.ThrowsAsync<OrderSmartWarning>(() => Validate(order, "WAVE0001"));
                Assert.Equal(ErrorCode.INVALID_CART_KNOWN_EMPTY, empty.code);

                // Expected weight is 500 + 1040 + 750 = 2290 g, and 3330 is 2290 + 1040. The check
                // fails, but the order comes back Active, with milk among the possible missing
                // items.
                await Stub("/stub/box/weight?box=WAVE0001&grams=3330");   // one more milk than scanned
                var failed = await Validate(order, "WAVE0001");
                Assert.Equal(OrderStatus.Active, failed.status);
                Assert.False(failed.validation.lastValidation.isSuccessfull);
                Assert.Contains(failed.validation.lastValidation.possibleMissingItems, g => g.scannedBarcode == "7290000000015");

                // 2285 g is 5 g under the expected 2290 g, and the server accepts it as a pass,
                // moving the order to Validated.
                await Stub("/stub/box/weight?box=WAVE0001&grams=2285");
                var passed = await Validate(order, "WAVE0001");
                Assert.Equal(OrderStatus.Validated, passed.status);
                Assert.True(passed.validation.lastValidation.isSuccessfull);
            }
            finally { await Stub("/stub/box/weight?box=WAVE0001"); }
        }
    }

    public class AdminAgentTests : ServerAgentTestBase
    {
        public AdminAgentTests(ServerFixture server) : base(server) { }

        [Fact]
        public async Task OperatorsSignInSeeTheStoresOrdersAndBoxesAndApproveOrOverride()
        {
            var order = await ShopperOrder("CART0101", "7290000000046");   // beer: age check at validation
            // The age-checked item stops validation with the unapproved-intervention code until an
            // operator approves it.
            var pending = await Assert.ThrowsAnyAsync<SmartWarning>(() => Validate(order, "WAVE0101"));
            Assert.Equal(SmartException.UnapprovedInterventionExcpetionCode, pending.code);

            // Operators sign in with a PIN alone, the first argument being null; the wrong PIN
            // below is reported as user-not-found.
            var admin = await Call<IAdminLoginServiceAgent, User>((a, done) => a.initialize(null, "1111", done));
            Assert.Equal("admin", admin.userName);
            Assert.Contains(Role.Admin, admin.systemRoles);
            var wrong = await Assert.ThrowsAnyAsync<SmartException>(() => Call<IAdminLoginServiceAgent, User>((a, done) => a.initialize(null, "9999", done)));
            Assert.Equal(SmartException.UserNotFoundExceptionCode, wrong.code);

            // Every store the admin sees, in id order. The second one's configuration has the
            // admin act by editing the order and counts one order in process.
            var stores = await Call<IGetStoreActivetiesServiceAgent, List<StoreActivity>>((a, done) => a.Initialize(admin.id, true, done));
            Assert.Equal(new long[] { 1, 2 }, stores.Select(x => x.store.id));
            Assert.Equal(Shared.MivaLin.Model.Store.AdminAction.EditOrder, stores[1].store.configuration.validationConfiguration.adminAction);
            Assert.Equal(1, stores[1].orderCounter.inProcess);
            // The order's header already reads Validated while its intervention is still open.
            var headers = await Call<IOrderListServiceAgent, List<OrderHeaderType>>((a, done) => a.Initialize(order.id, done));
            Assert.Equal(OrderStatus.Validated, headers.Single().status);
            var boxes = await Call<IGetOperatorBoxListServiceAgent, List<SmartBox>>((a, done) => a.Initialize(2, done));
            Assert.Equal("North box", boxes.Single().description);

            // The order carries exactly one intervention, the age check, whose id is used to
            // approve it.
            var check = Assert.Single((await Order<IOrderLookupServiceAgent>((a, cb) => a.Initialize(order.id, null, cb))).interventionResults);
            var approved = await Order<IApproveInterventionServiceAgent>((a, cb) => a.Initialize(check.id, admin.userName, cb));
            Assert.True(approved.interventionResults.Single().approved);

            // The reason list comes with the warning when no reason is given.
            var ask = await Assert.ThrowsAsync<PushOrderSmartWarning>(() => Order<IValidationOverrideOrderServiceAgent>((a, cb) => a.Initialize(order.id, admin.id, null, cb)));
            // With no reason given, the override comes back as a warning carrying the reason list
            // instead of being applied.
            Assert.Equal((int)SmartErrorCode.Warning.OrderScanError, ask.code);
            Assert.Equal("Items checked by staff", ask.Reasons.First().value);

            // The shopper's device lets go of the order; taking it over then warns that no device holds it, with the order.
            await Order<IReleaseOrderServiceAgent>((a, cb) => a.initialize(order.id, cb));
            // After the release no device holds the order, so the takeover is answered with that
            // warning and the order.
            var hijack = await Assert.ThrowsAsync<OrderSmartWarning>(() => Order<IHijackOrderServiceAgent>((a, cb) => a.Initialize(admin.id, order.id, cb)));
            Assert.Equal((int)SmartErrorCode.Warning.DeviceIDNotAffected, hijack.code);
            Assert.Equal(order.id, hijack.smartOrder.id);
        }
    }
    public class SamplingAgentTests : ServerAgentTestBase
    {
        public SamplingAgentTests(ServerFixture server) : base(server) { }

        [Fact]
        public async Task SamplesAreAddedFlaggedRemovedAndReadBackAsSignatures()
        {
            // The item's barcode and the id of its weight-signature header, which the sampling
            // agents take together.
            const string cola = "7290000000039", colaId = "1003";
            const long sampler = 3;
            await SignIn();
            // Exactly one header comes back for the barcode, with its average weight in kilograms.
            var header = Assert.Single(await Call<IItemWeightSignatureServiceAgent, List<ItemWeightSignatureHeader>>((a, done) => a.Initialize(cola, 1, done, null)));
            Assert.Equal(colaId, header.id);
            Assert.Equal(1.6, header.avgWeight);   // sampling weights come back in kg; samples go out in grams
            var linked = await Assert.ThrowsAsync<LinkedItemSmartWarning>(() => Call<IItemWeightSignatureServiceAgent, List<ItemWeightSignatureHeader>>((a, done) => a.Initialize("7290000000077", 1, done, null)));
            Assert.Equal(2, linked.items.Count);

            SampleItemWeightSignature signature = null;
            // Each added sample answers the signature so far; only the last answer is kept, and it
            // flags 1700 g, reported as 1.7 kg, as the one outlier.
            foreach (var grams in new[] { 1598.0, 1601, 1603, 1700 })
                signature = await Call<IAddWeightSignatureServiceAgent, SampleItemWeightSignature>((a, done) => a.Initialize(grams, sampler, colaId, cola, 1, done));
            var outlier = Assert.Single(signature.samples, x => x.outlier);
            Assert.Equal(1.7, outlier.weight);

            // The selected signature still lists all 4 samples, the outlier included, until it is
            // removed.
            var selected = await Call<ISelectedWeightSignatureServiceAgent, SampleItemWeightSignature>((a, done) => a.Initialize(sampler, cola, colaId, 1, done));
            Assert.Equal(4, selected.samples.Count);
            var left = await Call<IRemoveWeightSignaturesServiceAgent, SampleItemWeightSignature>((a, done) => a.Initialize(new List<Sample> { outlier }, sampler, colaId, cola, 1, done));
            // Removing the outlier leaves the other three, in kilograms and in the order added.
            Assert.Equal(new[] { 1.598, 1.601, 1.603 }, left.samples.Select(x => x.weight));

            var history = await Call<IHistoricalWeightSignaturesServiceAgent, List<ItemWeightSignatureHeader>>((a, done) => a.Initialize(sampler, 1, done));
            var sampled = Assert.Single(history, h => h.barcode == cola);
            Assert.Equal(3, sampled.validSamplesCount);
            // Worked average: (1.598 + 1.601 + 1.603) / 3 = 1.600667, compared to 5 places as
            // 1.60067.
            Assert.Equal(1.60067, sampled.avgWeight, 5);
        }

        [Fact]
        public async Task TheBoxScaleIsReadAndNewCartsAreSavedWithTheirWeight()
        {
            await SignIn();
            try
            {
                await Stub("/stub/box/weight?box=WAVE0101&grams=1234.5");
                // The stub box reports 1234.5 g, and the agent answers 1.2345 kg.
                Assert.Equal(1.2345, await Call<IGetWeightFromBoxServiceAgent, double>((a, done) => a.Initialize("WAVE0101", done)));
            }
            finally { await Stub("/stub/box/weight?box=WAVE0101"); }
            // No weight is set for this box, and the server answers HTTP 500, which the agent
            // reports as 80500.
            var offline = await Assert.ThrowsAnyAsync<SmartException>(() => Call<IGetWeightFromBoxServiceAgent, double>((a, done) => a.Initialize("WAVE0002", done)));
            Assert.Equal(80500, offline.code);   // a bare-value agent sees the server's error as "80" + HTTP status, not as a parse failure

            // Ticks modulo 100000 give "CART" plus up to five digits, so a saved cart seldom meets
            // one saved in an earlier run against the same data.
            var barcode = "CART" + DateTime.Now.Ticks % 100000;
            // A null id marks a new cart; the agent answers the ids the server gives the saved
            // carts, one here.
            var ids = await Call<ISaveCartServiceAgent, List<long>>((a, done) => a.initialize(new[] { new Cart(null, barcode, 8.2, null, CartType.Basket) }, done));
            var saved = await Call<IGetCartServiceAgent, Cart>((a, done) => a.Initialize(barcode, done));
            Assert.Equal(ids.Single(), saved.id);
            Assert.Equal(8.2, saved.weight);   // the tare travels in kg, as the box answers it
            Assert.Equal(CartType.Basket, saved.type);
        }
    }

    public class InvoiceAgentTests : ServerAgentTestBase
    {
        public InvoiceAgentTests(ServerFixture server) : base(server) { }

        [Fact]
        public async Task AnOrderPaidAtTheTowerHasInvoicesMadeFromItAndIsInTheShoppersHistory()
        {
            var order = await ShopperOrder("CART0002", "7290000000015", "7290000000022");
            // The validation box is WAVE0001, and the order returned here is what goes to the
            // tower.
            order = await Validate(order, "WAVE0001");
            // Sent to the payment tower, which is then paid (the tower's part is the stand-in's own route).
            order = await Order<ILoadTicketServiceAgent>((a, cb) => a.Initialize("TOWER01", order.id, cb));
            // Loading the ticket at the tower moves the order to Pending.
            Assert.Equal(OrderStatus.Pending, order.status);
            // A pushed order cannot be taken over, and the error carries the order-pushed code.
            var pushed = await Assert.ThrowsAnyAsync<SmartException>(() => Order<IHijackOrderServiceAgent>((a, cb) => a.Initialize(1, order.id, cb)));
            Assert.Equal(SmartException.OrderPushedExcpetionCode, pushed.code);
            // The stub marks the order paid, as the tower would.
            await Stub("/stub/order/paid?orderId=" + order.id);

            // The internal and external file agents must both return a PDF whose text holds the
            // order's total.
            foreach (var agent in new IGetInvoiceServiceAgentBase[] { SmartResolver.GetInstance<IGetInvoiceFileServiceAgent>(), SmartResolver.GetInstance<IGetExternalInvoiceFileServiceAgent>() })
            {
                byte[] pdf = null;
                agent.Initialize(order.id, b => pdf = b);
                await agent.Execute();
                // ASCII is enough to find the PDF header and the total line in the returned bytes.
                var text = Encoding.ASCII.GetString(pdf);
                Assert.StartsWith("%PDF", text);
                Assert.Contains("Total 16.40", text);
            }
            foreach (var agent in new IGetInvoiceServiceAgentBase[] { SmartResolver.GetInstance<IGetInvoiceImageServiceAgent>(), SmartResolver.GetInstance<IGetExternalInvoiceImageServiceAgent>() })
            {
                byte[] png = null;
                agent.Initialize(order.id, b => png = b);
                await agent.Execute();
                // Only the first four bytes of each image are compared, against the start of the
                // PNG signature.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
            }

            // The device from ShopperOrder's SignIn, a new one, so its history holds only this
            // order.
            var uuid = SmartResolver.GetInstance<IApplicationLifecycleManager>().GetDevice().uuid;
            // The history agent's interface is internal to the app: its handler (public) is how the app calls it.
            var handler = new GetHistoryActionHandler();
            handler.Initialize(uuid);
            Assert.Equal(ActionHandlerOutcome.Success, await handler.ExecuteAsync());
            // The handler leaves the history in the model inspector, which must hold just the paid
            // order, at 16.4.
            var paid = Assert.Single(SmartResolver.GetInstance<IHistoricalOrdersModelInspector>().HistoricalOrders);
            Assert.Equal(order.id, paid.id);
            Assert.Equal(OrderStatus.Paid, paid.status);
            Assert.Equal(16.4, paid.totalPrice, 2);
        }
    }
}
