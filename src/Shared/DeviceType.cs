/*
 * Lists client device kinds, serialized through EnumJsonConverter, ending with ClientUnknown.
 */
using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
	[JsonConverter(typeof(EnumJsonConverter))]
    public enum DeviceType
    {
        Android,
        iOS,
        Zebra,
        CC6000,
        ClientUnknown
    }
}
