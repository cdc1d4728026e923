/*
 * Serialized through EnumJsonConverter, with the same five members in the same order as
 * ReliabilityContract.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum Reliability
    {
        NONE,
        LIMITED,
        PERFECT,
        WEIGHTED,
        ClientUnknown
    }
}
