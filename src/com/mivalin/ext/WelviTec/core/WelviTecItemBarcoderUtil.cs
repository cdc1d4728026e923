/*
 * Treats a barcode as a weighted item only when it is 13 characters long and starts with "2".
 */
using Shared;
using System;
using System.Collections.Generic;

namespace com.mivalin.ext.WelviTec.core
{
    public class WelviTecItemBarcoderUtil : IItemBarcoderUtil
    {
        public bool isWeightedItem(string barcode)
        {
            // For example, "2001234567890" matches, while "200123" and "7290001234567" do not.
            return barcode.Length == 13 && barcode.StartsWith("2");
        }

        public Dictionary<string, string> parseBarcode(string barcode)
        {
            return null;
        }
    }
}
