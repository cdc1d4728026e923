using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    /// <summary>
    /// The order after an item was added, and the items linked to the scanned one when the server
    /// warns about them.
    /// </summary>
    public class AddScannedItemResponse : OrderResponse
    {
        public List<LinkedItemContract> linkedItems { get; set; }
    }
}
