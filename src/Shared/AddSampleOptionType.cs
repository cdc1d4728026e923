/*
 * Lists the ways a sample can be added, serialized through EnumJsonConverter.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
	[JsonConverter(typeof(EnumJsonConverter))]
    public enum AddSampleOptionType
	{
		Manual,
		Scale,
		ClientUnknown
	}
}
