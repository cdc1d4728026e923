using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core
{
    public class OrderId128PaymentBarcodeGenerator : IPaymentBarcodeGenerator
    {
        public Android.Graphics.Bitmap GenerateBarcode()
        {
            var barcodeNumber = GetBarcodeToShow();

            var barcode = new SmartBarcode(barcodeNumber, BarcodeType.Code128);
            var barcodeGenerator = new BarcodeGenerator();

            var barcodeImage = barcodeGenerator.Generate(barcode);

            return barcodeImage;
        }

        /// <summary>
        /// For an order id of 42 this returns "2500042"; ids of five or more digits are kept whole,
        /// so 123456 gives "25123456".
        /// </summary>
        public string GetBarcodeToShow()
        {
            var order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            
            var orderIdStr = order.id.ToString();
            
            //Creates a string which begins with "25" followed by the zero-padded Order ID
            string barcodeData = convertToBarcodeData(orderIdStr);
            return barcodeData;
        }
        
        /// <summary>
        /// Padding only ever adds zeros and never truncates, so the result is always at least seven
        /// characters long.
        /// </summary>
        private string convertToBarcodeData(string orderId)
        {
            var barcode = orderId;
            //s1: 25 - this is a control number intended to indicate this is an Order ID(mandatory)
            //s2: the Order ID is left-padded with zeros to at least 5 digits.
            
            while (barcode.Length < 5){
                barcode = "0" + barcode;
            }

            return "25" + barcode;
        }
    }
}
