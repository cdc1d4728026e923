/*
 * Wi-Fi device entry with connection state, address and port, serialized in that order and read
 * back the same way. Without an Equals override, it keeps object's reference equality.
 */
using Shared;

namespace com.mivalin.devices.scale.api
{
    public class SmartWifiDevice : IRemoteDevice, ISerializable, IDeserializable<SmartWifiDevice>
    {
        public DeviceConnectionState state { get; set; }
        public string address { get; set; }
        public int port;

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteEnum(state);
            serializer.WriteString(address);
            serializer.WriteInt(port);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            state = deserializer.ReadEnum<DeviceConnectionState>();
            address = deserializer.ReadString();
            port = deserializer.ReadInt();
        }
    }
}
