/*
 * Serialized through EnumJsonConverter; Item 0, Cart 1, Wave 2, Order 3 and ClientUnknown 4.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum DataPatternContract
    {
        Item,
        Cart,
        Wave,
        Order,
        ClientUnknown
    }
}
