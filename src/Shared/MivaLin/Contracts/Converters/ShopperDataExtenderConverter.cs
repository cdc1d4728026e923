/*
 * Maps shopper data-extender contracts to ShopperDataExtender models, copying id and shopper. The
 * list overload returns null for a null list and skips null entries.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ShopperDataExtenderConverter : IShopperDataExtenderConverter
    {
        public List<ShopperDataExtender> Convert(List<ShopperDataExtenderContract> shopperDataExtenderContracts)
        {
            if (shopperDataExtenderContracts == null)
            {
                return null;
            }

            List<ShopperDataExtender> dataExtenders = new List<ShopperDataExtender>();

            foreach (ShopperDataExtenderContract dataExtenderContract in shopperDataExtenderContracts)
            {
                ShopperDataExtender dataExtender = Convert(dataExtenderContract);
                if (dataExtender != null)
                {
                    dataExtenders.Add(dataExtender);
                }
            }

            return dataExtenders;
        }

        /// <summary>
        /// Virtual, and the list overload calls through it, so a subclass can change the mapping
        /// for both single items and lists.
        /// </summary>
        public virtual ShopperDataExtender Convert(ShopperDataExtenderContract shopperDataExtenderContract)
        {
            if (shopperDataExtenderContract == null)
            {
                return null;
            }

            return new ShopperDataExtender(shopperDataExtenderContract.id, shopperDataExtenderContract.shopper);
        }
    }
}
