/*
 * Adds to the partial interface a method that parses a barcode into string-to-string pairs.
 */
using System.Collections.Generic;

namespace Shared
{
	public partial interface IItemBarcoderUtil
	{
		Dictionary<string, string> parseBarcode(string barcode);
	}
}
