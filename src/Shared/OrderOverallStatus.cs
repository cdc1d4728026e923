/*
 * Four Failed_ values distinguished by cause, then Other at 4.
 */
namespace Shared
{
    public enum OrderOverallStatus
    {
        Failed_Without_Weight_Gap,
        Failed_With_Weight_Gap,
        Failed_With_Unreliable_Samples,
        Failed_With_Scale_Error,
        Other
    }
}
