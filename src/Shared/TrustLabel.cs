/*
 * Adds Tracked before ClientUnknown and spells NewUser, unlike TrustLabelContract.
 */
namespace Shared
{
    public enum TrustLabel
    {
        Excellent,
        Good,
        Average,
        Poor,
        NewUser,
        Tracked,
        ClientUnknown
    }
}
