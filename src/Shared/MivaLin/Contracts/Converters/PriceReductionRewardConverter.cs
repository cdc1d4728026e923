/*
 * Converts price reduction reward contracts into models. Each reward pairs its reduction price
 * with a converted related promotion and converted related scanned items.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PriceReductionRewardConverter
    {
        private PromotionConverter promotionConverter;
        private ScannedItemsConverter scannedItemsConverter;

        /// <summary>
        /// The scanned items converter can be passed in. Passing null or nothing creates a fresh
        /// one, while the promotion converter is always created here.
        /// </summary>
        public PriceReductionRewardConverter(ScannedItemsConverter scannedItemsConverter = null)
        {
            this.promotionConverter = new PromotionConverter();
            this.scannedItemsConverter = scannedItemsConverter ?? new ScannedItemsConverter();
        }

        /// <summary>
        /// A null list gives null, and null rewards are dropped from the result.
        /// </summary>
        public List<PriceReductionReward> Convert(List<PriceReductionRewardContract> rewardContracts)
        {
            if(rewardContracts == null)
            {
                return null;
            }

            List<PriceReductionReward> rewards = new List<PriceReductionReward>();

            foreach (PriceReductionRewardContract rewardContract in rewardContracts)
            {
                PriceReductionReward reward = Convert(rewardContract);
                if(reward != null)
                {
                    rewards.Add(reward);
                }
            }

            return rewards;
        }

        public PriceReductionReward Convert(PriceReductionRewardContract rewardContract)
        {
            if (rewardContract == null)
            {
                return null;
            }

            // The reduction price is passed through unchanged. The related promotion and items go
            // through the two helper converters before the model is built.
            return new PriceReductionReward(rewardContract.reductionPrice, this.promotionConverter.Convert(rewardContract.relatedPormotion), this.scannedItemsConverter.Convert(rewardContract.relatedItems));
        }
    }
}
