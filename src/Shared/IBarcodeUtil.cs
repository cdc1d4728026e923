using System.Collections.Generic;

namespace Shared
{
    /// <summary>
    /// Splits a barcode into its named parts; null when the barcode has none.
    /// </summary>
    public interface IBarcodeUtil
    {
        Dictionary<string, string> parseBarcode(string barcode);
    }
}
