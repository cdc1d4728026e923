/*
 * Serialized through EnumJsonConverter, with only Add and Remove and no ClientUnknown member.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared.MivaLin.Contracts.Model
{
    [JsonConverter(typeof(EnumJsonConverter))]
    public enum GuessedItemActionContract
    {
        Add,
        Remove
    }
}
