/*
 * Request listing the weight samples to delete for an item, plus the sampler, item, barcode and
 * store fields of its base; entryMethod stays null.
 */
using System.Collections.Generic;
using Shared;
using Shared.MivaLin.Contracts.Model;
namespace Shared.MivaLin.Contracts.Requests
{
    public class DeleteItemWeightSignatureRequest : ItemWeightSignatureRequest
    {
        public List<SampleContract> samples { get; set; }

        public DeleteItemWeightSignatureRequest(List<SampleContract> samples, long samplerId, string itemId,
            string barcode, long? storeId) : base(samplerId, itemId, barcode, storeId)
        {
            this.samples = samples;
        }
    }
}
