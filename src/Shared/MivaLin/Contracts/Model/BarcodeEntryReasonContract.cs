/*
 * Serialized through EnumJsonConverter, with the same two members in the same order as
 * BarcodeEntryReason.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum BarcodeEntryReasonContract
    {
        ORDER,
        RECOMMENDATION
    }
}
