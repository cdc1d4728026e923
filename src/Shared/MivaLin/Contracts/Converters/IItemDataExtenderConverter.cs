/*
 * Converts item data extenders both ways, singly and as lists, through four Convert overloads
 * chosen by argument type; a bare null argument matches all four and will not compile without a
 * cast.
 */
using System.Collections.Generic;

using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public interface IItemDataExtenderConverter
    {
        List<ItemDataExtender> Convert(List<ItemDataExtenderContract> itemDataExtenderContracts);
        List<ItemDataExtenderContract> Convert(List<ItemDataExtender> itemDataExtenders);

        ItemDataExtender Convert(ItemDataExtenderContract itemDataExtenderContract);
        ItemDataExtenderContract Convert(ItemDataExtender itemDataExtender);
    }
}
