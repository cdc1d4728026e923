/*
 * Extends ScannedItemTypeContract's five values with Pwp 5, Multicode 6 and VirtualLabel 7.
 */
namespace Shared
{
    public enum ScannedItemType
    {
        UNIT,
        WEIGHTED,
        DEPARTMENT,
        FIXED_QUANTITY,
        OFFLINE,
        Pwp,
        Multicode,
        VirtualLabel
    }
}
