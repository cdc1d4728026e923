/*
 * Copies a sale price's eight fields between the contract and domain shapes, in both directions:
 * unit, gross, total, override flag, quantity, deposit and tax price, and reward. Null input gives
 * null, and no amount is recalculated.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SalePriceConverter
    {
        public SalePrice Convert(SalePriceContract salePriceContract)
        {
            if(salePriceContract == null)
            {
                return null;
            }

            // Arguments are positional, so this order must track the SalePrice constructor.
            // Several parameters may share a type and could be swapped without any error.
            var salePrice = new SalePrice(salePriceContract.unitPrice, salePriceContract.grossPrice,
                salePriceContract.totalPrice, salePriceContract.priceOverriden, salePriceContract.quantityPrice,
                salePriceContract.depositPrice, salePriceContract.taxPrice, salePriceContract.reward);

            return salePrice;
        }

        public SalePriceContract Convert(SalePrice salePrice)
        {
            if(salePrice == null)
            {
                return null;
            }

            var salePriceContract = new SalePriceContract(salePrice.unitPrice, salePrice.grossPrice,
                salePrice.totalPrice, salePrice.priceOverriden, salePrice.quantityPrice, salePrice.depositPrice,
                salePrice.taxPrice, salePrice.reward);

            return salePriceContract;
        }
    }
}
