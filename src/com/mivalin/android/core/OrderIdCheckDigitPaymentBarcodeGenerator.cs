using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Code 128 payment barcode holding the order id followed by one mod-10 check digit (weights
    /// 3 and 1 from the right, as in EAN/GS1), e.g. order 42 gives "420".
    /// </summary>
    public class OrderIdCheckDigitPaymentBarcodeGenerator : IPaymentBarcodeGenerator
    {
        public Android.Graphics.Bitmap GenerateBarcode()
        {
            var barcode = new SmartBarcode(GetBarcodeToShow(), BarcodeType.Code128);
            return new BarcodeGenerator().Generate(barcode);
        }

        public string GetBarcodeToShow()
        {
            var orderId = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder().id.ToString();
            return orderId + checkDigit(orderId);
        }

        public bool isSquare()
        {
            return false;
        }

        private static int checkDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int digit = digits[digits.Length - 1 - i] - '0';
                sum += i % 2 == 0 ? digit * 3 : digit;
            }
            return (10 - sum % 10) % 10;
        }
    }
}
