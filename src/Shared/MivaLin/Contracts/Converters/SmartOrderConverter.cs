/*
 * Assembles a SmartOrder model from an order contract by handing each nested part to its own
 * converter. The parts are the store, carts, scanned items, item errors, status, rewards,
 * validation and intervention results. The constructor creates all eight converters once, and they
 * are reused for every order this instance converts. Scalar fields such as ids, totals and
 * checkout time are copied directly.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SmartOrderConverter
    {
        private StoreConverter storeConverter;
        private CartConverter cartConverter;
        private ScannedItemsConverter scannedItemsConverter;
        private ItemErrorConverter itemErrorConverter;
        private OrderStatusConverter orderStatusConverter;
        private PriceReductionRewardConverter rewardConverter;
        private ValidationConverter validationConverter;
        private InterventionResultConverter interventionResultConverter;

        public SmartOrderConverter()
        {
            this.storeConverter = new StoreConverter();
            this.cartConverter = new CartConverter();
            this.scannedItemsConverter = new ScannedItemsConverter();
            this.itemErrorConverter = new ItemErrorConverter();
            this.orderStatusConverter = new OrderStatusConverter();
            this.rewardConverter = new PriceReductionRewardConverter();
            this.validationConverter = new ValidationConverter();
            this.interventionResultConverter = new InterventionResultConverter();
        }

        /// <summary>
        /// A null list gives null, and null orders are skipped.
        /// </summary>
        public List<SmartOrder> Convert(List<SmartOrderContract> smartOrderContracts)
        {
            if (smartOrderContracts == null)
            {
                return null;
            }

            List<SmartOrder> smartOrders = new List<SmartOrder>();
            foreach (SmartOrderContract smartOrderContract in smartOrderContracts)
            {
                SmartOrder smartOrder = Convert(smartOrderContract);
                if (smartOrder != null)
                {
                    smartOrders.Add(smartOrder);
                }
            }

            return smartOrders;
        }

        public SmartOrder Convert(SmartOrderContract smartOrderContract)
        {
            if (smartOrderContract == null)
            {
                return null;
            }

            long id = smartOrderContract.id;
            long? externalOrderId = smartOrderContract.externalOrderId;
            string memberId = smartOrderContract.memberId;
            Store store = this.storeConverter.Convert(smartOrderContract.store);
            // CartConverter returns null for a null carts list, so the model's carts can be null.
            List<Cart> carts = this.cartConverter.Convert(smartOrderContract.carts);

            // A null items list is replaced with an empty one before conversion. The scanned items
            // converter therefore never receives null from here.
            var items = this.scannedItemsConverter.Convert(smartOrderContract.items ?? new List<ScannedItemContract>());

            var itemErrors = this.itemErrorConverter.Convert(smartOrderContract.itemErrors);
            double totalPrice = smartOrderContract.totalPrice;
            double totalGrossPrice = smartOrderContract.totalGrossPrice;
            double totalDiscount = smartOrderContract.totalDiscount;
            int totalItems = smartOrderContract.totalItems;
            OrderStatus status = this.orderStatusConverter.Convert(smartOrderContract.status);
            long? checkoutTime = smartOrderContract.checkoutTime;
            // The null-conditional read means a missing score gives a null reliability, and a
            // Score object is still built from that null below.
            int? score = smartOrderContract.score?.reliability;
            // A null rewards list stays null, because PriceReductionRewardConverter returns null
            // for it.
            List<PriceReductionReward> rewards = this.rewardConverter.Convert(smartOrderContract.rewards);

            var validation = this.validationConverter.Convert(smartOrderContract.validation);
            
            var interventionResults = this.interventionResultConverter.Convert(smartOrderContract.interventionResults);

            // The arguments are positional and must follow SmartOrder's constructor order. The
            // totals are passed through unchanged, not recomputed from the items.
            SmartOrder smartOrder = new SmartOrder(id, externalOrderId, memberId, store, carts, items, itemErrors, totalPrice,
                totalGrossPrice, totalDiscount, totalItems, status, checkoutTime, new Score(score), 
                rewards, validation, interventionResults);

            return smartOrder;
        }
    }
}
