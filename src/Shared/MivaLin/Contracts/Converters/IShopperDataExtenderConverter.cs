/*
 * Converts ShopperDataExtenderContract to ShopperDataExtender singly or as a list; the parameter
 * names say item, but the types are shopper ones.
 */
using System.Collections.Generic;

using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public interface IShopperDataExtenderConverter
    {
        List<ShopperDataExtender> Convert(List<ShopperDataExtenderContract> itemDataExtenderContracts);
        ShopperDataExtender Convert(ShopperDataExtenderContract itemDataExtenderContract);
    }
}
