/*
 * Serialized through EnumJsonConverter; spells New_User where TrustLabel has NewUser and lacks
 * Tracked, so ClientUnknown is 5 here but 6 there.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum TrustLabelContract
    {
        Excellent,
        Good,
        Average,
        Poor,
        New_User,
        ClientUnknown
    }
}
