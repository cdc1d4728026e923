/*
 * Serialized through EnumJsonConverter; matches ScaleError member for member, ScaleUnstable 0 to
 * ClientUnknown 4.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ScaleErrorContract
    {
        ScaleUnstable,
        ScaleOverWeight,
        ScaleUnreachable,
        ScaleZeroWeight,
        ClientUnknown
    }
}
