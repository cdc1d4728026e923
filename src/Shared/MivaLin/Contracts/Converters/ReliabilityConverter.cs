/*
 * Maps reliability values between the contract and domain enums. Nullable overloads pass null
 * through and unwrap anything else into the plain overloads. NONE, LIMITED, PERFECT and WEIGHTED
 * match by name. Any other value, in either direction, becomes ClientUnknown.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ReliabilityConverter
    {
        /// <summary>
        /// A null contract value stays null instead of turning into ClientUnknown, so a missing
        /// value and an unrecognised one remain distinct.
        /// </summary>
        public Reliability? Convert(ReliabilityContract? reliabilityContract)
        {
            if (reliabilityContract == null)
            {
                return null;
            }

            // Passing .Value selects the non-nullable overload. Passing the nullable itself would
            // select this same method again.
            return Convert(reliabilityContract.Value);
        }

        public ReliabilityContract? Convert(Reliability? reliability)
        {
            if (reliability == null)
            {
                return null;
            }

            return Convert(reliability.Value);
        }

        /// <summary>
        /// The four named values map by name. ClientUnknown itself has no case and reaches the
        /// default, which gives the same result.
        /// </summary>
        public Reliability Convert(ReliabilityContract reliabilityContract)
        {
            switch (reliabilityContract)
            {
                case ReliabilityContract.NONE:
                    return Reliability.NONE;
                case ReliabilityContract.LIMITED:
                    return Reliability.LIMITED;
                case ReliabilityContract.PERFECT:
                    return Reliability.PERFECT;
                case ReliabilityContract.WEIGHTED:
                    return Reliability.WEIGHTED;
                // For example, any contract value outside the four named ones returns
                // ClientUnknown.
                default:
                    return Reliability.ClientUnknown;
            }
        }
        public ReliabilityContract Convert(Reliability reliability)
        {
            switch (reliability)
            {
                case Reliability.NONE:
                    return ReliabilityContract.NONE;
                case Reliability.LIMITED:
                    return ReliabilityContract.LIMITED;
                case Reliability.PERFECT:
                    return ReliabilityContract.PERFECT;
                case Reliability.WEIGHTED:
                    return ReliabilityContract.WEIGHTED;
                default:
                    return ReliabilityContract.ClientUnknown;
            }
        }
    }
}
