/*
 * Same five members in the same order as ScaleErrorContract, but without its JsonConverter.
 */
namespace Shared
{
    public enum ScaleError
    {
        ScaleUnstable,
        ScaleOverWeight,
        ScaleUnreachable,
        ScaleZeroWeight,
        ClientUnknown
    }
}
