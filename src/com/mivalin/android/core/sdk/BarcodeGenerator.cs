/*
 * Renders a SmartBarcode as an Android Bitmap with ZXing. Generate builds a BarcodeWriter whose
 * format comes from getFormat, which maps the app's BarcodeType onto ZXing's BarcodeFormat, and
 * then writes barcode.Data into an image.
 */
using Android.Graphics;
using Shared;
using com.mivalin.devices.api;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;
using ZXing.QrCode;


namespace com.mivalin.android.core.sdk
{
    public class BarcodeGenerator
    {
        public Bitmap Generate(SmartBarcode barcode)
        {
            var write = new BarcodeWriter()
            {
                Format = this.getFormat(barcode.BarcodeType)
            };
            // The writer encodes the raw data string, so the data must be valid for the chosen
            // symbology, e.g. digits only for EAN-13.
            return write.Write(barcode.Data);
        }

		/// <summary>
		/// Translates each BarcodeType into its ZXing format. DataBarLimited shares RSS_14 with
		/// DataBar14, and any type without a case falls back to CODE_128.
		/// </summary>
		private BarcodeFormat getFormat(BarcodeType type)
		{
			BarcodeFormat format;
			switch (type)
			{ 
				case BarcodeType.Code128:
					format = BarcodeFormat.CODE_128;
					break;
				case BarcodeType.DataBar14:
					format = BarcodeFormat.RSS_14;
					break;
                case BarcodeType.DataBarExpanded:
                    format = BarcodeFormat.RSS_EXPANDED;
                    break;
                case BarcodeType.DataBarLimited:
                    format = BarcodeFormat.RSS_14;
                    break;
				case BarcodeType.DataMatrix:
					format = BarcodeFormat.DATA_MATRIX;
					break;
				case BarcodeType.EAN13:
					format = BarcodeFormat.EAN_13;
					break;
				case BarcodeType.EAN8:
					format = BarcodeFormat.EAN_8;
					break;
				case BarcodeType.ITF:
					format = BarcodeFormat.ITF;
					break;
				case BarcodeType.Pdf417:
					format = BarcodeFormat.PDF_417;
					break;
				case BarcodeType.QR:
					format = BarcodeFormat.QR_CODE;
					break;
				case BarcodeType.UPCA:
					format = BarcodeFormat.UPC_A;
					break;
				case BarcodeType.UPCE:
					format = BarcodeFormat.UPC_E;
					break;
				default:
					format = BarcodeFormat.CODE_128;
					break;
			}
			return format;
		}
	}
}
