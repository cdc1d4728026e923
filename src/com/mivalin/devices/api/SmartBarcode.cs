namespace com.mivalin.devices.api
{
    /// <summary>
    /// A scanned or typed barcode: its text and its symbology.
    /// </summary>
    public class SmartBarcode
    {
        public string Data { get; set; }
        public BarcodeType BarcodeType { get; set; }

        public SmartBarcode() { }

        public SmartBarcode(string data, BarcodeType barcodeType)
        {
            Data = data;
            BarcodeType = barcodeType;
        }
    }
}
