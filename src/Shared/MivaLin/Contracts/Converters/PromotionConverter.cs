/*
 * Converts promotions in both directions between contract and model. It copies the id,
 * description, minimum quantity, discounted price and barcode in that constructor order. The list
 * overloads delegate to the single-item ones and share their null handling.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class PromotionConverter
    {
        /// <summary>
        /// A null list gives null. Null elements are skipped, so the output may be shorter than the
        /// input, but it keeps the input order.
        /// </summary>
        public List<Promotion> Convert(List<PromotionContract> promotionContracts)
        {
            if(promotionContracts == null)
            {
                return null;
            }

            var promotions = new List<Promotion>();

            foreach (var promotionContract in promotionContracts)
            {
                var promotion = Convert(promotionContract);
                if(promotion != null)
                {
                    promotions.Add(promotion);
                }
            }

            return promotions;
        }

        public List<PromotionContract> Convert(List<Promotion> promotions)
        {
            if(promotions == null)
            {
                return null;
            }

            var promotionContracts = new List<PromotionContract>();

            foreach (var promotion in promotions)
            {
                var promotionContract = Convert(promotion);
                if(promotionContract != null)
                {
                    promotionContracts.Add(promotionContract);
                }
            }

            return promotionContracts;
        }

        /// <summary>
        /// Values are copied as they are. The argument order matches the reverse method, so a field
        /// added here belongs there too.
        /// </summary>
        public Promotion Convert(PromotionContract promotionContract)
        {
            if (promotionContract == null)
            {
                return null;
            }

            return new Promotion(promotionContract.id, promotionContract.description, promotionContract.minimumQuantity, promotionContract.discountedPrice, promotionContract.barcode);
        }

        /// <summary>
        /// Null gives null, which the list overload then leaves out.
        /// </summary>
        public PromotionContract Convert(Promotion promotion)
        {
            if (promotion == null)
            {
                return null;
            }

            return new PromotionContract(promotion.id, promotion.description, promotion.minimumQuantity, promotion.discountedPrice, promotion.barcode);
        }


    }
}
