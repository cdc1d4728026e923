using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    /// <summary>
    /// Weight signature headers found for a barcode, and the items linked to it when the server
    /// warns about them.
    /// </summary>
    public class ItemWeightSignatureResponseBase<THeader> : BaseResponse where THeader : ItemWeightSignatureHeaderContract
    {
        public List<THeader> itemWeightSignatureTypes { get; set; }
        public List<LinkedItemContract> linkedItems { get; set; }
    }
}
