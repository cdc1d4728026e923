/*
 * Serialized through EnumJsonConverter; its twelve members match OrderStatus name for name and
 * position for position, Active 0 through ClientUnknown 11, so reordering one without the other
 * breaks that match.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum OrderStatusContract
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
