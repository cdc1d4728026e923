/*
 * Builds a QR payment code from the id of the current smart order, fetched from the transaction
 * lifecycle manager through SmartResolver. It also returns the bare id as the text shown with it.
 */
using Android.Graphics;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core {
	public class QRPaymentBarcodeGenerator : IPaymentBarcodeGenerator {
		public Bitmap GenerateBarcode()
		{
			BarcodeGenerator barcodeGenerator = new BarcodeGenerator();
			ITransactionLifecycleManager transactionManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			string smartOrderId = transactionManager.GetSmartOrder().id.ToString();
			// Left-pads the id with zeros to at least 10 characters, so id 4567 becomes
			// "0000004567" and the payload "1230000004567123"; longer ids are left unchanged.
			while(smartOrderId.Length < 10) {
				smartOrderId = "0" + smartOrderId;
			}
			string qrPayload = "123" + smartOrderId + "123";
			SmartBarcode barcode = new SmartBarcode(qrPayload, BarcodeType.QR);
			var barcodeBitmap = barcodeGenerator.Generate(barcode);
			return barcodeBitmap;
		}

		public string GetBarcodeToShow()
		{
			ITransactionLifecycleManager transactionManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			long smartOrderId = transactionManager.GetSmartOrder().id;
			// The shown text is the unpadded id, so it differs from the digits inside the QR
			// payload whenever padding was added.
			return string.Format("{0}", smartOrderId);
		}

		public bool isSquare()
		{
			return true;
		}

	}
}
