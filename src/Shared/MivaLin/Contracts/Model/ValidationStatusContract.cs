/*
 * Serialized through EnumJsonConverter; same members and order as ValidationStatus, PASSED 0 to
 * ClientUnknown 3.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum ValidationStatusContract
    {
        PASSED,
        FAILED,
        SKIPPED,
        ClientUnknown
    }
}
