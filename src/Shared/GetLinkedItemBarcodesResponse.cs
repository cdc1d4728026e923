/*
 * Response whose barcodeMap maps each string key to an array of strings.
 */
using System.Collections.Generic;
namespace Shared
{
    public class GetLinkedItemBarcodesResponse : BaseResponse
    {
        public Dictionary<string, string[]> barcodeMap { get; set; }
    }
}
