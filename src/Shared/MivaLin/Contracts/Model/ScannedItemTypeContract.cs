/*
 * Unlike the neighbouring contract enums it carries no JsonConverter attribute; ScannedItemType
 * adds three members after OFFLINE.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public enum ScannedItemTypeContract
    {
        UNIT,
        WEIGHTED,
        DEPARTMENT,
        FIXED_QUANTITY,
        OFFLINE
    }

}
