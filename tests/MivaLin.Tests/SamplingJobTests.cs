/*
 * Drives the sampling screens through the host, using Start, Login and Text from AdminJobTests: a
 * sampler weighs samples with the simulated Bluetooth scale and by hand, adds samples for an
 * unknown product, and an admin records a new cart's tare from a wave box weighed by the stub. The
 * first class shares one default server across its tests; the second uses a server whose data
 * lists the sampler-history route as missing. Both join the AdminJobs collection, so xUnit runs
 * them one at a time with the other tests there. Scale weights are set through
 * AndroidBluetoothManager.Weight and server-side box weights through a stub request.
 */
using System.Net.Http;
using System.Text.Json.Nodes;
using Android.App;
using com.mivalin.android.core;
using com.mivalin.android.devices.scale.bluetooth;
using com.mivalin.android.Sampling;
using Xunit;
using static MivaLin.Tests.AdminJobTests;

namespace MivaLin.Tests
{
    // Sampling as WelviTec registers it (no store step), from the login or the admin menu, as the host drives it.
    [Collection("AdminJobs")]
    public class SamplingJobTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        /// <summary>
        /// xUnit creates the fixture once and passes the same server to every test in the class.
        /// </summary>
        public SamplingJobTests(ServerFixture server) { this.server = server; }

        /// <summary>
        /// No timeout is given, so RunUntil's own default applies.
        /// </summary>
        static void Until(System.Func<bool> condition) => Assert.True(AndroidHost.RunUntil(condition), AndroidHost.Dump());

        [Fact]
        public void SamplerWeighsItemSamplesWithTheBluetoothScaleAndByHand()
        {
            Start(server);
            // This login leads to the sampling options screen.
            Login("3333");
            AndroidHost.Tap("samplingOptionScaleButton");
            // The scale choice lists the scale by name once it is found.
            Until(() => AndroidHost.Find("Weight Scale") != null);
            AndroidHost.Tap("Weight Scale");
            Until(() => AndroidHost.TopActivity is SamplingScanItemView);
            AndroidHost.Scan("7290000000022");
            Assert.Equal("Bread", Text("itemDecriptionTextView"));
            Assert.Equal("Average weight 0.750 kg", Text("weightTextView")); // the server's kg under its Kg configuration
            AndroidHost.Tap("scannedItemView");
            Assert.IsType<SamplingItemSamplesView>(AndroidHost.TopActivity);
            // No samples yet, while the average and spread come from the server.
            Assert.Equal("0", Text("samplesTextView"));
            Assert.EndsWith(": 0.750", Text("weightTextView"));
            Assert.EndsWith(": 0.025", Text("stdTextView"));

            // Each tuple is the grams set on the scale, the kilogram text it should show and the
            // sample count after Add; 760 grams shows as "0.760 kg".
            foreach (var (grams, shown, count) in new[] { (760, "0.760 kg", "1"), (745, "0.745 kg", "2") })
            {
                AndroidBluetoothManager.Weight = grams;
                // Row n shows the live reading for the sample about to be added.
                Until(() => Text("sampleTextView#" + count) == shown);
                System.Threading.Thread.Sleep(2000); // the sampler looks before Add: the scale's next read starts meanwhile
                AndroidHost.Tap("addSampleButton");
                Until(() => Text("samplesTextView") == count);
            }
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("Reset weight");
            // After the reset the pending row, now the third, reads zero.
            Until(() => Text("sampleTextView#3") == "0.000 kg");

            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("Edit list");
            // One of the two samples is checked and deleted, leaving one.
            AndroidHost.Tap("checkBox");
            AndroidHost.Tap("deleteButton");
            Until(() => Text("samplesTextView") == "1");

            // Two steps back return to the sampling options.
            AndroidHost.Back();
            AndroidHost.Back();
            AndroidHost.Tap("samplingOptionManualButton");
            AndroidHost.Scan("7290000000077"); // linked items: the chosen one is looked up
            AndroidHost.Tap("Yogurt vanilla");
            Assert.Equal("Yogurt vanilla", Text("itemDecriptionTextView"));
            AndroidHost.Scan("7290000000022");
            AndroidHost.Tap("scannedItemView");
            AndroidHost.Tap("doneButton");
            AndroidHost.Tap("addSampleButton");
            // Letters are rejected by the field, which stays empty, and Add with an empty field
            // adds nothing.
            AndroidHost.Type("addSampleEditText", "abc");
            Assert.Equal("", Text("addSampleEditText"));
            AndroidHost.Tap("addSampleButton");
            Assert.Equal("1", Text("samplesTextView"));
            foreach (var (typed, count) in new[] { ("0.740", "2"), ("0.755", "3") })
            {
                if (count == "3") AndroidHost.Tap("doneButton"); // a refused weight keeps the entry row open; an added one closes it
                AndroidHost.Type("addSampleEditText", typed);
                // An accepted weight shows with its unit.
                Assert.Equal(typed + " kg", Text("addSampleEditText"));
                AndroidHost.Tap("addSampleButton");
                Until(() => Text("samplesTextView") == count);
            }
            // 0.747 matches the mean of 0.745, 0.740 and 0.755, 2.240 / 3 = 0.7467 rounded to
            // three places, so the kept sample is the 0.745 one.
            Assert.EndsWith(": 0.747", Text("weightTextView"));
        }

        [Fact]
        public void ASampleIsTakenForAnUnknownProduct()
        {
            Start(server);
            Login("3333");
            AndroidHost.Tap("samplingOptionManualButton");
            AndroidHost.Scan("7290000009999");
            // A barcode the server does not know still opens a card.
            Assert.Equal("UNKNOWN PRODUCT", Text("itemDecriptionTextView"));
            AndroidHost.Tap("scannedItemView");
            AndroidHost.Tap("doneButton");
            AndroidHost.Type("addSampleEditText", "1.2");
            AndroidHost.Tap("addSampleButton");
            // A typed 1.2 is shown with three decimals.
            Until(() => Text("sampleTextView") == "1.200 kg");
            AndroidHost.Back();
            // Back on the scan screen the card counts the new sample.
            Assert.Equal("Samples 1", Text("samplesTextView"));
        }

        [Fact]
        public void AdminRecordsANewCartsTareFromAWaveBox()
        {
            Start(server);
            // This login opens the admin menu, whose Sampling entry leads to the same options.
            Login("1111");
            AndroidHost.Tap("menuLayout");
            AndroidHost.Tap("Sampling");
            AndroidHost.Tap("samplingOptionManualButton");
            AndroidHost.Scan("7290000000022");
            AndroidHost.Scan("CART0001", "qr"); // the card opens what was scanned last
            AndroidHost.Tap("scannedItemView");
            Assert.IsType<SamplingScanWaveCartView>(AndroidHost.TopActivity);
            // A known cart opens the wave-cart screen without the cart type choice.
            Assert.Null(AndroidHost.Find("cartTypeLayout"));
            AndroidHost.Back();
            Assert.IsType<SamplingScanItemView>(AndroidHost.TopActivity);

            AndroidHost.Scan("CART0003", "qr");
            // An unknown cart gets a card and, once opened, the type choice.
            Assert.Equal("UNKNOWN CART", Text("itemDecriptionTextView"));
            AndroidHost.Tap("scannedItemView");
            Assert.NotNull(AndroidHost.Find("cartTypeLayout"));
            AndroidHost.Tap("doneButton"); // no box read yet: nothing to save
            Assert.IsType<SamplingScanWaveCartView>(AndroidHost.TopActivity);
            // The stub gives the wave box 8700 grams; EnsureSuccessStatusCode throws if the stub
            // refuses.
            using (var http = new HttpClient()) http.PostAsync(server.Url + "/stub/box/weight?box=WAVE0001&grams=8700", null).GetAwaiter().GetResult().EnsureSuccessStatusCode();
            AndroidHost.Scan("WAVE0001", "qr");
            // 8700 grams shows as 8.700.
            Until(() => Text("newWeightValueTextView") == "8.700");
            // Choosing basket and Done save the tare and return to the scan.
            AndroidHost.Tap("basketTypeButton");
            AndroidHost.Tap("doneButton");
            Until(() => AndroidHost.TopActivity is SamplingScanItemView);
            AndroidHost.Scan("CART0003", "qr");
            // The cart is now known as a basket with one sample.
            Assert.Equal("Basket", Text("itemDecriptionTextView"));
            Assert.Equal("Samples 1", Text("samplesTextView"));
        }
    }

    // A backend without the sampler's history: the list of recent samples never loads.
    public class NoSamplerHistoryServer : ServerFixture { public NoSamplerHistoryServer() : base(OneStoreServer.Data(d => d["missingRoutes"] = new JsonArray("/services/v4/samplerhistory"))) { } }

    /// <summary>
    /// Joins the AdminJobs collection so xUnit never runs it alongside the other tests there.
    /// </summary>
    [Collection("AdminJobs")]
    public class SamplingWithoutHistoryTests : IClassFixture<NoSamplerHistoryServer>
    {
        readonly NoSamplerHistoryServer server;
        public SamplingWithoutHistoryTests(NoSamplerHistoryServer server) { this.server = server; }

        [Fact]
        public void WithoutTheHistoryASampleIsAddedAndBackReturnsToTheScan()
        {
            Start(server);
            Login("3333");
            AndroidHost.Tap("samplingOptionManualButton");
            AndroidHost.Scan("7290000000022");
            AndroidHost.Tap("scannedItemView");
            AndroidHost.Tap("doneButton");
            AndroidHost.Type("addSampleEditText", "0.760");
            AndroidHost.Tap("addSampleButton");
            // Without the history the sample is still added and counted.
            Assert.True(AndroidHost.RunUntil(() => Text("samplesTextView") == "1"), AndroidHost.Dump());
            AndroidHost.Back();
            // Back still reaches the scan screen.
            Assert.IsType<SamplingScanItemView>(AndroidHost.TopActivity);
        }
    }
}
