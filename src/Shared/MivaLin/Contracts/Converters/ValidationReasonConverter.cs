/*
 * Maps a validation reason from the contract enum to the model enum, in one direction only, by
 * matching member names.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidationReasonConverter
    {
        public ValidationReason Convert(ValidationReasonContract validationReasonContract)
        {
            // Nineteen reasons have a same-named model value. The cases are grouped into overall
            // validation weight checks, scale readings, item and image lookups, internal errors,
            // non-scanned items and missing item weights.
            switch (validationReasonContract)
            {
                case ValidationReasonContract.Okay:
                    return ValidationReason.Okay;
                case ValidationReasonContract.NoCartWeight:
                    return ValidationReason.NoCartWeight;
                case ValidationReasonContract.ValidationOverWeight:
                    return ValidationReason.ValidationOverWeight;
                case ValidationReasonContract.ValidationUnderWeight:
                    return ValidationReason.ValidationUnderWeight;
                case ValidationReasonContract.ValidationDataMissing:
                    return ValidationReason.ValidationDataMissing;
                // Each of the six scale reasons keeps its own model value, so after conversion
                // callers can still tell ScaleUnstable apart from ScaleUnreachable.
                case ValidationReasonContract.ScaleNoWeight:
                    return ValidationReason.ScaleNoWeight;
                case ValidationReasonContract.ScaleOverWeight:
                    return ValidationReason.ScaleOverWeight;
                case ValidationReasonContract.ScaleUnderWeight:
                    return ValidationReason.ScaleUnderWeight;
                case ValidationReasonContract.ScaleUnreachable:
                    return ValidationReason.ScaleUnreachable;
                case ValidationReasonContract.ScaleUnstable:
                    return ValidationReason.ScaleUnstable;
                case ValidationReasonContract.ScaleZeroWeight:
                    return ValidationReason.ScaleZeroWeight;
                case ValidationReasonContract.ItemNotFound:
                    return ValidationReason.ItemNotFound;
                case ValidationReasonContract.ImageNotFound:
                    return ValidationReason.ImageNotFound;
                // Both internal error reasons map to their own model values, not to Unknown.
                case ValidationReasonContract.ShoppingPatternsValidationInternalError:
                    return ValidationReason.ShoppingPatternsValidationInternalError;
                case ValidationReasonContract.VisualValidationInternalError:
                    return ValidationReason.VisualValidationInternalError;
                case ValidationReasonContract.SystemSeesNonScannedItemsInCart:
                    return ValidationReason.SystemSeesNonScannedItemsInCart;
                // The three ItemWeightMissing variants stay separate;
                // ItemWeightMissingValidationUnderWeight does not merge into ValidationUnderWeight
                // or ItemWeightMissing.
                case ValidationReasonContract.ItemWeightMissing:
                    return ValidationReason.ItemWeightMissing;
                case ValidationReasonContract.ItemWeightMissingValidationUnderWeight:
                    return ValidationReason.ItemWeightMissingValidationUnderWeight;
                case ValidationReasonContract.ItemWeightMissingValidationOverWeight:
                    return ValidationReason.ItemWeightMissingValidationOverWeight;
                // Unknown, ClientUnknown and any value not listed above, such as a number outside
                // the declared members, all become ValidationReason.Unknown. A new contract reason
                // therefore needs its own case, or it is reported as Unknown.
                case ValidationReasonContract.Unknown:
                case ValidationReasonContract.ClientUnknown:
                default:
                    return ValidationReason.Unknown;
            }
        }
    }
}
