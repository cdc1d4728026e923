/*
 * Maps validation statuses between contract and domain enums. Nullable overloads pass null through
 * and unwrap other values into the plain overloads. PASSED, FAILED, SKIPPED and ClientUnknown
 * match by name, and any other value falls back to ClientUnknown in both directions.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ValidationStatusConverter
    {
        /// <summary>
        /// A missing status stays null instead of becoming ClientUnknown, so "absent" and
        /// "unrecognised" remain distinct.
        /// </summary>
        public ValidationStatus? Convert(ValidationStatusContract? validationStatusContract)
        {
            if (validationStatusContract == null)
            {
                return null;
            }

            // Passing .Value picks the non-nullable overload and prevents this method from calling
            // itself.
            return Convert(validationStatusContract.Value);
        }

        public ValidationStatusContract? Convert(ValidationStatus? validationStatus)
        {
            if (validationStatus == null)
            {
                return null;
            }

            return Convert(validationStatus.Value);
        }

        /// <summary>
        /// Both the explicit ClientUnknown case and the default return ClientUnknown, so only four
        /// distinct results are possible.
        /// </summary>
        public ValidationStatus Convert(ValidationStatusContract validationStatusContract)
        {
            switch (validationStatusContract)
            {
                case ValidationStatusContract.PASSED:
                    return ValidationStatus.PASSED;
                case ValidationStatusContract.FAILED:
                    return ValidationStatus.FAILED;
                case ValidationStatusContract.SKIPPED:
                    return ValidationStatus.SKIPPED;
                case ValidationStatusContract.ClientUnknown:
                    return ValidationStatus.ClientUnknown;
                // For example, a contract status added later that this switch does not list comes
                // back as ClientUnknown.
                default:
                    return ValidationStatus.ClientUnknown;
            }
        }

        public ValidationStatusContract Convert(ValidationStatus validationStatus)
        {
            switch (validationStatus)
            {
                case ValidationStatus.PASSED:
                    return ValidationStatusContract.PASSED;
                case ValidationStatus.FAILED:
                    return ValidationStatusContract.FAILED;
                case ValidationStatus.SKIPPED:
                    return ValidationStatusContract.SKIPPED;
                case ValidationStatus.ClientUnknown:
                    return ValidationStatusContract.ClientUnknown;
                default:
                    return ValidationStatusContract.ClientUnknown;
            }
        }
    }
}
