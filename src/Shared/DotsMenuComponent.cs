/*
 * Names dots menu entries; IAddSampleViewDelegate.MenuUpdated receives lists of them.
 */
namespace Shared
{
    public enum DotsMenuComponent
    {
        Rescan,
        Unlock,
        Override,
        RePostOrder,
        SwapDevice,
        EditOrder,
        EditList,
        ResetWeight
    }
}
