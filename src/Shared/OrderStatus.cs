/*
 * Domain twin of OrderStatusContract with identical members and order, but no JsonConverter
 * attribute.
 */
namespace Shared
{
    public enum OrderStatus
    {
        Active,
        Paid,
        Cancelled,
        Expired,
        Purged,
        Locked,
        Pending,
        DevNull,
        Validated,
        Released,
        Unknown,
        ClientUnknown
    }
}
