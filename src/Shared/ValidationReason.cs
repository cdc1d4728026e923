/*
 * Serialized through EnumJsonConverter; mirrors ValidationReasonContract exactly, 21 members from
 * Unknown at 0 to ClientUnknown at 20, so the two have to be edited together to keep positions
 * aligned.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ValidationReason
    {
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
        /// <summary>
        /// ScaleUnstable and ScaleUnreachable also exist in ScaleError, but at 0 and 2 there versus
        /// 17 and 18 here, so a numeric cast does not carry meaning across:
        /// ScaleError.ScaleUnreachable (2) cast here gives ScaleOverWeight.
        /// </summary>
        ScaleUnstable,
        ScaleUnreachable,
        ValidationDataMissing,
        ClientUnknown
    }
}
