/*
 * Maps scanned item types between contract and domain. Inbound, every named value maps by name and
 * unknown values become OFFLINE. Outbound, OFFLINE and unknown values are both sent as UNIT.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ScannedItemTypeConverter
    {
        public ScannedItemType Convert(ScannedItemTypeContract scannedItemTypeContract)
        {
            switch (scannedItemTypeContract)
            {
                case ScannedItemTypeContract.UNIT:
                    return ScannedItemType.UNIT;
                case ScannedItemTypeContract.WEIGHTED:
                    return ScannedItemType.WEIGHTED;
                case ScannedItemTypeContract.DEPARTMENT:
                    return ScannedItemType.DEPARTMENT;
                case ScannedItemTypeContract.FIXED_QUANTITY:
                    return ScannedItemType.FIXED_QUANTITY;
                case ScannedItemTypeContract.OFFLINE:
                    return ScannedItemType.OFFLINE;
                // Anything unlisted on the contract side is treated as OFFLINE, the same as an
                // explicit OFFLINE.
                default:
                    return ScannedItemType.OFFLINE;
            }
        }

        public ScannedItemTypeContract Convert(ScannedItemType scannedItemType)
        {
            switch (scannedItemType)
            {
                case ScannedItemType.UNIT:
                    return ScannedItemTypeContract.UNIT;
                case ScannedItemType.WEIGHTED:
                    return ScannedItemTypeContract.WEIGHTED;
                case ScannedItemType.DEPARTMENT:
                    return ScannedItemTypeContract.DEPARTMENT;
                case ScannedItemType.FIXED_QUANTITY:
                    return ScannedItemTypeContract.FIXED_QUANTITY;
                // Domain OFFLINE goes out as UNIT, not OFFLINE. An OFFLINE item sent and read back
                // therefore returns as UNIT.
                case ScannedItemType.OFFLINE:
                    return ScannedItemTypeContract.UNIT;
                default:
                    return ScannedItemTypeContract.UNIT;
            }
        }
    }
}
