using System;
using System.Reflection;
using System.Threading;
using com.mivalin.android.core;
using com.mivalin.android.devices.scale.bluetooth;
using com.mivalin.devices.scale.api;
using com.mivalin.Sampling.MobileScale.core;
using Shared;
using Xunit;

namespace MivaLin.Tests
{
    // The cashier barcode and the Bluetooth scale reading, through the app's own classes.
    public class PaymentSamplingTests
    {
        [Theory]
        [InlineData(42, "420")]          // 2*3 + 4 = 10 -> check digit 0
        [InlineData(123456, "1234565")]  // 6*3+5+4*3+3+2*3+1 = 45 -> 5
        public void CashierBarcodeIsTheOrderIdWithItsCheckDigit(long orderId, string shown)
        {
            // Calls on the proxy go to Answer.Invoke, so with Result set to the order,
            // GetSmartOrder returns it.
            var transaction = DispatchProxy.Create<ITransactionLifecycleManager, Answer>();
            ((Answer)(object)transaction).Result = new SmartOrder { id = orderId };
            SmartResolver.RegisterSingleton(transaction);
            Assert.Equal(shown, new OrderIdCheckDigitPaymentBarcodeGenerator().GetBarcodeToShow());
        }

        [Fact]
        public void BluetoothSamplerReadsTheScaleInGramsAndAddsOnConfirm()
        {
            var language = DispatchProxy.Create<ILanguageUtil, Answer>();
            ((Answer)(object)language).Result = "text";
            SmartResolver.RegisterSingleton(language);
            var chooser = DispatchProxy.Create<IBluetoothScaleChooser, Answer>();
            ((Answer)(object)chooser).Result = new SmartBluetoothDevice { address = AndroidBluetoothManager.ScaleAddress };
            SmartResolver.RegisterSingleton(chooser);
            new AndroidBluetoothScaleSetup().Initialize();
            // 1250 grams, expected back as "1250".
            AndroidBluetoothManager.Weight = 1250;

            var sampler = new BluetoothScaleSampler();
            var added = false;
            // The first argument runs UI actions inline; the second records that confirm added the
            // weight.
            sampler.Initialize(action => action(), () => added = true);
            sampler.GetWeightContinuously();
            var end = DateTime.Now.AddSeconds(5);
            while (sampler.FormattedWeight.Get() != "1250" && DateTime.Now < end) Thread.Sleep(20);
            Assert.Equal("1250", sampler.FormattedWeight.Get());
            // Confirm is enabled only once a weight has been read.
            Assert.True(sampler.EnableConfirmation.Get());
            sampler.ConfirmButtonClicked();
            sampler.Stop();
            Assert.True(added);
        }

        // Answers every call with one value (or the default of the return type).
        public class Answer : DispatchProxy
        {
            public object Result;
            /// <summary>
            /// Result is returned when the return type accepts it; otherwise value types get their
            /// default and the rest, void included, null; with Result "text", a bool method gives
            /// false and a string method "text".
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) =>
                Result != null && method.ReturnType.IsInstanceOfType(Result) ? Result
                : method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }
}
