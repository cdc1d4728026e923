/*
 * Bluetooth device entry with connection state, address and name, serialized in that order. It has
 * two equality checks: the object override compares only addresses, while the typed overload also
 * requires equal name and state.
 */
using System;
using Shared;

namespace com.mivalin.devices.scale.api
{
    public class SmartBluetoothDevice : IRemoteDevice, ISerializable, IDeserializable<SmartBluetoothDevice>
    {
        public DeviceConnectionState state { get; set; }
        public string address { get; set; }
        public string name;

        public override bool Equals(object obj)
        {
            if (obj != null && obj is SmartBluetoothDevice)
            {
                SmartBluetoothDevice compare = (SmartBluetoothDevice)obj;
                // Two null addresses count as equal.
                if ((this.address == null && compare.address == null)
                    || (this.address != null && this.address.Equals(compare.address))
                    || (compare.address != null && compare.address.Equals(this.address)))
                {
                    return true;
                }
                return false;
            }
            // For any argument that is not a device, this falls back to reference equality from
            // object, which is false for null.
            return base.Equals(obj);
        }

        /// <summary>
        /// Chosen over the override when the argument is statically a SmartBluetoothDevice; a null
        /// argument throws NullReferenceException.
        /// </summary>
        public bool Equals(SmartBluetoothDevice compare)
        {
            bool isSameAddress = (this.address == null && compare.address == null)
                || (this.address != null && this.address.Equals(compare.address))
                || (compare.address != null && compare.address.Equals(this.address));

            bool isSameName = (this.name == null && compare.name == null)
                || (this.name != null && this.name.Equals(compare.name))
                || (compare.name != null && compare.name.Equals(this.name));

            bool isSameState = this.state == compare.state;

            return isSameAddress && isSameName && isSameState;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Writes state, address and name, and Deserialize reads them back in the same order.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteEnum(state);
            serializer.WriteString(address);
            serializer.WriteString(name);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            state = deserializer.ReadEnum<DeviceConnectionState>();
            address = deserializer.ReadString();
            name = deserializer.ReadString();
        }
    }
}
