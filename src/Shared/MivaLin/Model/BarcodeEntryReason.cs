/*
 * Same two members as BarcodeEntryReasonContract, ORDER 0 and RECOMMENDATION 1.
 */
namespace Shared.MivaLin.Model
{
    public enum BarcodeEntryReason
    {
        ORDER,
        RECOMMENDATION
    }
}
