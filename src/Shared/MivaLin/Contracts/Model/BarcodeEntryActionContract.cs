/*
 * Serialized through EnumJsonConverter; the three entry actions are SCANNED 0, KEYED 1 and
 * SELECTED 2.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum BarcodeEntryActionContract
    {
        SCANNED,
        KEYED,
        SELECTED
    }
}
