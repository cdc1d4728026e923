/*
 * Request that pairs one weight value with the sampler, item, barcode and store fields of its
 * base; entryMethod stays null.
 */
using Shared;
using Shared.MivaLin.Utils;

namespace Shared.MivaLin.Contracts.Requests
{
    public class AddItemWeightSignatureRequest : ItemWeightSignatureRequest
    {
        public double weight { get; set; }

        public AddItemWeightSignatureRequest(double weight, long samplerId, string itemId, string barcode,
            long? storeId) : base(samplerId, itemId, barcode, storeId)
        {
            this.weight = weight;
        }
    }
}
