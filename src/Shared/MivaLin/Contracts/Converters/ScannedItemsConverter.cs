/*
 * Builds ScannedItem models from scanned-item contracts. Plain fields are copied, and each nested
 * part goes to its own converter: item, promotions, rewards, deposit, sale price, entry method,
 * item type and reliability. All of these sub-converters are created once in the constructor and
 * reused for every item. The list overload returns null for a null list and drops null entries.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ScannedItemsConverter
    {
        private ItemConverter itemConverter;
        private PromotionConverter promotionConverter;
        private PriceReductionRewardConverter priceReductionRewardConverter;
        private DepositConverter depositConverter;
        private SalePriceConverter salePriceConverter;
        private BarcodeEntryMethodConverter entryMethodConverter;
        private ScannedItemTypeConverter scannedItemTypeConverter;
        private ReliabilityConverter reliabilityConverter;

        public ScannedItemsConverter()
        {
            itemConverter = new ItemConverter();
            promotionConverter = new PromotionConverter();
            // This instance is passed to the reward converter while it is still being constructed.
            // Fields assigned after this line are still null at that moment.
            priceReductionRewardConverter = new PriceReductionRewardConverter(this);
            depositConverter = new DepositConverter();
            salePriceConverter = new SalePriceConverter();
            entryMethodConverter = new BarcodeEntryMethodConverter();
            scannedItemTypeConverter = new ScannedItemTypeConverter();
            reliabilityConverter = new ReliabilityConverter();
        }

        public List<ScannedItem> Convert(List<ScannedItemContract> scannedItemContracts)
        {
            if(scannedItemContracts == null)
            {
                return null;
            }

            List<ScannedItem> scannedItems = new List<ScannedItem>();

            foreach(ScannedItemContract scannedItemContract in scannedItemContracts)
            {
                ScannedItem scannedItem = Convert(scannedItemContract);
                if(scannedItem != null)
                {
                    scannedItems.Add(scannedItem);
                }
            }

            return scannedItems;
        }

        public ScannedItem Convert(ScannedItemContract scannedItemContract)
        {
            if(scannedItemContract == null)
            {
                return null;
            }

            // Arguments are positional and follow the ScannedItem constructor order. hasDeposit,
            // tagged and ageRestriction sit next to each other, so swapping them would still
            // compile while mixing up their meaning.
            return new ScannedItem(scannedItemContract.id, 
                                   scannedItemContract.scannedBarcode,
                                   scannedItemContract.scanTime,
                                   itemConverter.Convert(scannedItemContract.item),
                                   scannedItemContract.quantity,
                                   scannedItemContract.weight,
                                   promotionConverter.Convert(scannedItemContract.promotions),
                                   priceReductionRewardConverter.Convert(scannedItemContract.rewards),
                                   depositConverter.Convert(scannedItemContract.depositItem),
                                   scannedItemContract.hasDeposit,
                                   scannedItemContract.tagged,
                                   scannedItemContract.ageRestriction,
                                   scannedItemContract.ageRestrictionValue,
                                   salePriceConverter.Convert(scannedItemContract.salePrice),
                                   entryMethodConverter.Convert(scannedItemContract.entryMethod),
                                   scannedItemTypeConverter.Convert(scannedItemContract.type),
                                   reliabilityConverter.Convert(scannedItemContract.reliability));
        }
    }
}
