/*
 * Maps scale error codes between the contract and domain enums. Nullable overloads keep null as
 * null and unwrap other values into the plain overloads. The four scale conditions and
 * ClientUnknown match by name, and any other value falls back to ClientUnknown.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ScaleErrorConverter
    {
        /// <summary>
        /// Null means no error value was present, and it is kept as null rather than mapped to
        /// ClientUnknown.
        /// </summary>
        public ScaleError? Convert(ScaleErrorContract? scaleErrorContract)
        {
            if (scaleErrorContract == null)
            {
                return null;
            }

            // Using .Value selects the non-nullable overload and avoids calling this method again.
            return Convert(scaleErrorContract.Value);
        }

        public ScaleErrorContract? Convert(ScaleError? scaleError)
        {
            if (scaleError == null)
            {
                return null;
            }

            return Convert(scaleError.Value);
        }

        /// <summary>
        /// ClientUnknown has an explicit case here, but the default returns the same value, so the
        /// listed values are the only distinct outcomes.
        /// </summary>
        public ScaleError Convert(ScaleErrorContract scaleErrorContract)
        {
            switch (scaleErrorContract)
            {
                case ScaleErrorContract.ScaleUnstable:
                    return ScaleError.ScaleUnstable;
                case ScaleErrorContract.ScaleOverWeight:
                    return ScaleError.ScaleOverWeight;
                case ScaleErrorContract.ScaleUnreachable:
                    return ScaleError.ScaleUnreachable;
                case ScaleErrorContract.ScaleZeroWeight:
                    return ScaleError.ScaleZeroWeight;
                case ScaleErrorContract.ClientUnknown:
                    return ScaleError.ClientUnknown;
                // Any unlisted contract value, for example one added on the contract side, comes
                // back as ClientUnknown.
                default:
                    return ScaleError.ClientUnknown;
            }
        }

        public ScaleErrorContract Convert(ScaleError scaleError)
        {
            switch (scaleError)
            {
                case ScaleError.ScaleUnstable:
                    return ScaleErrorContract.ScaleUnstable;
                case ScaleError.ScaleOverWeight:
                    return ScaleErrorContract.ScaleOverWeight;
                case ScaleError.ScaleUnreachable:
                    return ScaleErrorContract.ScaleUnreachable;
                case ScaleError.ScaleZeroWeight:
                    return ScaleErrorContract.ScaleZeroWeight;
                case ScaleError.ClientUnknown:
                    return ScaleErrorContract.ClientUnknown;
                // Outbound, an unlisted domain value is also sent as ClientUnknown, so both
                // directions share one fallback.
                default:
                    return ScaleErrorContract.ClientUnknown;
            }
        }
    }
}
