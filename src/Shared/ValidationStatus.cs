/*
 * PASSED 0 through ClientUnknown 3, matching ValidationStatusContract in order.
 */
namespace Shared
{
    public enum ValidationStatus
    {
        PASSED,
        FAILED,
        SKIPPED,
        ClientUnknown
    }
}
