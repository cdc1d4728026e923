/*
 * Records how a barcode was entered, as an action and a reason, and writes both enums in a fixed
 * order for the custom serializer.
 */
using com.mivalin.devices.api;
using Shared;

namespace Shared.MivaLin.Model
{
    public class BarcodeEntryMethod : ISerializable, IDeserializable<BarcodeEntryMethod>
    {
        public BarcodeEntryAction action { get; set; }
        public BarcodeEntryReason reason { get; set; }

        public BarcodeEntryMethod()
        {
        }

        /// <summary>
        /// The defaults are SCANNED and ORDER. A call to new BarcodeEntryMethod() still binds to
        /// the parameterless constructor, which leaves both enums at their zero values.
        /// </summary>
        public  BarcodeEntryMethod(BarcodeEntryAction action = BarcodeEntryAction.SCANNED,
            BarcodeEntryReason reason = BarcodeEntryReason.ORDER)
        {
            this.action = action;
            this.reason = reason;
        }
        public  void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteEnum(action);
            serializer.WriteEnum(reason);
        }

        /// <summary>
        /// Reads must follow the Serialize order, action then reason.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            action = deserializer.ReadEnum<BarcodeEntryAction>();
            reason = deserializer.ReadEnum<BarcodeEntryReason>();
        }
    }
}
