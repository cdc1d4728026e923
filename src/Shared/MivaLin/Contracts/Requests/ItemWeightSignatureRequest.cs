/*
 * Base request for item weight signature calls, holding sampler, item, barcode, entry method and
 * store fields. Each field is nullable and settable, and entryMethod defaults to null.
 */
using Shared;
using Shared.MivaLin.Utils;

namespace Shared.MivaLin.Contracts.Requests
{
    public class ItemWeightSignatureRequest
    {
        public long? samplerId { get; set; }
        public string itemId { get; set; }
        public string barcode { get; set; }
        public string entryMethod { get; set; }
        public long? storeId { get; set; }

        public ItemWeightSignatureRequest(long? samplerId, string itemId, string barcode, long? storeId, string entryMethod = null)
        {
            this.samplerId = samplerId;
            this.itemId = itemId;
            this.barcode = barcode;
            this.storeId = storeId;
            this.entryMethod = entryMethod;
        }

        /// <summary>
        /// Barcode form: samplerId and itemId are left null.
        /// </summary>
        public ItemWeightSignatureRequest(string barcode, long? storeId, string entryMethod = null) : this(null, null, barcode, storeId, entryMethod) { }

        /// <summary>
        /// Sampler form: itemId, barcode and entryMethod are left null.
        /// </summary>
        public ItemWeightSignatureRequest(long samplerId, long? storeId) : this(samplerId, null, null, storeId, null) { }
    }
}
