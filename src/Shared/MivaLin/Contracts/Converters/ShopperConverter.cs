/*
 * Converts a shopper contract into a Shopper. The trust label and reliability score come from the
 * reliability block and the tracked and blocked flags. Data extenders are converted by the
 * IShopperDataExtenderConverter that SmartResolver.GetInstance returns in the constructor.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ShopperConverter
    {
        private IShopperDataExtenderConverter shopperDataExtenderConverter;
        private TrustLabelConverter trustLabelConverter;

        public ShopperConverter()
        {
            shopperDataExtenderConverter = SmartResolver.GetInstance<IShopperDataExtenderConverter>();
            trustLabelConverter = new TrustLabelConverter();
        }

        public Shopper Convert(ShopperContract contract)
        {
            if (contract == null)
            {
                return null;
            }

            ShopperReliabilityContract contractReliability = contract.reliability;
            // Without a reliability block, the label stays ClientUnknown and the score stays 0.
            TrustLabel trustLabel = TrustLabel.ClientUnknown;
            double reliabilityScore = 0;
            if (contractReliability != null)
            {
                bool isTracked = contract.tracked;
                // The tracked flag is only consulted when a reliability block exists. A tracked
                // shopper gets Tracked whatever the label says.
                trustLabel = trustLabelConverter.Convert(contract.reliability.label, isTracked);
                reliabilityScore = contractReliability.score;
            }
            // Blocked overrides every earlier result, even when there is no reliability block, and
            // leaves the score unchanged. For example, label Good, not tracked, blocked gives
            // Tracked.
            if (contract.blocked)
            {
                trustLabel = TrustLabel.Tracked;
            }
            return new Shopper(contract.id, contract.name, contract.customerId, shopperDataExtenderConverter.Convert(contract.dataExtenders), contract.approvedEula, trustLabel, reliabilityScore, contract.blocked, contract.hasPaidTransaction);
        }
    }
}
