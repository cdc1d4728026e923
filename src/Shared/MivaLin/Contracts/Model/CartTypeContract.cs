/*
 * Serialized through EnumJsonConverter; adds ClientUnknown after BASKET and TROLLEY, which
 * CartType lacks.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum CartTypeContract
    {
        BASKET,
        TROLLEY,
        ClientUnknown
    }
}
