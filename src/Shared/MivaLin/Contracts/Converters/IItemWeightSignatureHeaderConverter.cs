/*
 * Converts weight signature header contracts to ItemWeightSignatureHeader one at a time or as a
 * list, and declares no reverse direction.
 */
using System;
using System.Collections.Generic;

using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public interface IItemWeightSignatureHeaderConverter
    {
        List<ItemWeightSignatureHeader> Convert(List<ItemWeightSignatureHeaderContract> weightSignatureContracts);
        ItemWeightSignatureHeader Convert(ItemWeightSignatureHeaderContract weightSignatureContract);
    }
}
