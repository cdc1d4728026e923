/*
 * Serialized through EnumJsonConverter; three message kinds plus ClientUnknown at 3.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum PubSubMessageType
    {
        OrderPushed,
        OrderPaid,
        OverrideValidation,
        ClientUnknown
    }
}
