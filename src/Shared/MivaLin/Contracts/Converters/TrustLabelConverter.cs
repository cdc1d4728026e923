/*
 * Maps a trust-label contract value and a tracked flag to a TrustLabel. Tracking takes priority
 * over the label. In the nullable overload, a missing label stays null even when the shopper is
 * tracked, because the HasValue check runs first.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class TrustLabelConverter
    {
        public TrustLabel? Convert(TrustLabelContract? trustLabelContract, bool isTracked)
        {
            if (!trustLabelContract.HasValue)
            {
                return null;
            }
            return Convert(trustLabelContract.Value, isTracked);
        }

        public TrustLabel Convert(TrustLabelContract trustLabelContract, bool isTracked)
        {
            // Checked before the switch, so a tracked shopper gets Tracked even with a label such
            // as Excellent.
            if (isTracked)
            {
                return TrustLabel.Tracked;
            }

            switch (trustLabelContract)
            {
                case TrustLabelContract.Excellent:
                    return TrustLabel.Excellent;
                case TrustLabelContract.Good:
                    return TrustLabel.Good;
                case TrustLabelContract.Average:
                    return TrustLabel.Average;
                case TrustLabelContract.Poor:
                    return TrustLabel.Poor;
                case TrustLabelContract.New_User:
                    return TrustLabel.NewUser;
                case TrustLabelContract.ClientUnknown:
                    return TrustLabel.ClientUnknown;
            }
            // Any value not matched above falls back to ClientUnknown.
            return TrustLabel.ClientUnknown;
        }
    }
}
