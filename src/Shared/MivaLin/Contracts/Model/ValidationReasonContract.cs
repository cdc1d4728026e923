/*
 * Serialized through EnumJsonConverter; the 21 validation reasons match ValidationReason in name
 * and position, Unknown 0 through ClientUnknown 20.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ValidationReasonContract
    {
        /// <summary>
        /// Unknown at 0 is the default value of any field of this type and is distinct from
        /// ClientUnknown at the end.
        /// </summary>
        Unknown,
        Okay,
        ScaleOverWeight,
        ScaleUnderWeight,
        ScaleZeroWeight,
        ScaleNoWeight,
        NoCartWeight,
        ItemWeightMissing,
        ItemWeightMissingValidationOverWeight,
        ItemWeightMissingValidationUnderWeight,
        ValidationOverWeight,
        ValidationUnderWeight,
        ItemNotFound,
        SystemSeesNonScannedItemsInCart,
        VisualValidationInternalError,
        ImageNotFound,
        ShoppingPatternsValidationInternalError,
        ScaleUnstable,
        ScaleUnreachable,
        ValidationDataMissing,
        ClientUnknown
    }
}
