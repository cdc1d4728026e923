/*
 * Serialized through EnumJsonConverter; Enter is 0, Edit 1 and ClientUnknown 2, while AdminAction
 * has only two values.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum AdminActionContract
    {
        Enter,
        Edit,
        ClientUnknown
    }
}
