using System;
using Newtonsoft.Json;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Requests
{
    /// <summary>
    /// Request to add a scanned item to an order; all fields are set by ItemRequest.
    /// </summary>
    public class ScanItemRequest : ItemRequest
    {
        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="orderId">Order id</param>
        /// <param name="barcode">The barcode or triple</param>
        /// <param name="entryMethodType">Entry method</param>
        /// <param name="quantity">Item quantity (pieces) -> used for scanning with quantity</param>
        public ScanItemRequest(long orderId, String barcode, BarcodeEntryMethodContract entryMethodType, int quantity = 1) : base(orderId, barcode, entryMethodType, quantity)
        {

        }
    }
}
