/*
 * Serialized through EnumJsonConverter; identical in names and order to Reliability, NONE 0 to
 * ClientUnknown 4.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ReliabilityContract
    {
        NONE,
        LIMITED,
        PERFECT,
        WEIGHTED,
        ClientUnknown
    }
}
