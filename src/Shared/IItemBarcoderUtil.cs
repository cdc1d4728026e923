/*
 * Barcode helper contract adding a weighted-item check, with a default that recognises nothing.
 */
using System.Collections.Generic;

namespace Shared
{
    public partial interface IItemBarcoderUtil : IBarcodeUtil
    {
        bool isWeightedItem(string barcode);
    }

    /// <summary>
    /// Fallback: no barcode counts as weighted, and parsing returns null instead of a dictionary.
    /// </summary>
    public class DefaultItemBarcoderUtil : IItemBarcoderUtil
    {
        public bool isWeightedItem(string barcode)
        {
            return false;
        }

        public Dictionary<string, string> parseBarcode(string barcode)
        {
            return null;
        }
    }
}
