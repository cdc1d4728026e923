/*
 * Holds the shopper-flow settings: whether several carts are allowed and maxCartNum, the
 * weightWarningItems count, own packages, split bills, a validation timeout in seconds, the rating
 * popup, and automatic posting once all interventions are approved. Values are fixed at
 * construction or by Deserialize and travel through the serializer as a fixed sequence of booleans
 * and ints.
 */
namespace Shared
{
    public class UserFlowConfiguration : ISerializable, IDeserializable<UserFlowConfiguration>
    {
        public bool allowMultipleCarts { get; private set; }
        public int maxCartNum { get; private set; }
        public int weightWarningItems { get; private set; }
        public bool useOwnPackages { get; private set; }
        public bool allowSplitBill { get; private set; }
        public int validationTimeoutSec { get; private set; }
        public bool shouldPresentRatePopup { get; private set; }
        public bool autoPostAfterAllInterventionsApproved { get; private set; }

        public UserFlowConfiguration()
        {
        }

        public UserFlowConfiguration(bool allowMultipleCarts, int maxCartNum, int weightWarningItems, bool useOwnPackages, bool allowSplitBill, int validationTimeoutSec, bool shouldPresentRatePopup, bool autoPostAfterAllInterventionsApproved)
        {
            this.allowMultipleCarts = allowMultipleCarts;
            this.maxCartNum = maxCartNum;
            this.weightWarningItems = weightWarningItems;
            this.useOwnPackages = useOwnPackages;
            this.allowSplitBill = allowSplitBill;
            this.validationTimeoutSec = validationTimeoutSec;
            this.shouldPresentRatePopup = shouldPresentRatePopup;
            this.autoPostAfterAllInterventionsApproved = autoPostAfterAllInterventionsApproved;
        }


        /// <summary>
        /// The wire layout is bool, int, int, bool, bool, int, bool, bool, and Deserialize reads
        /// exactly this sequence. Adding a setting therefore means inserting it at the same spot in
        /// both methods.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteBoolean(allowMultipleCarts);
            serializer.WriteInt(maxCartNum);
            serializer.WriteInt(weightWarningItems);
            serializer.WriteBoolean(useOwnPackages);
            serializer.WriteBoolean(allowSplitBill);
            serializer.WriteInt(validationTimeoutSec);
            serializer.WriteBoolean(shouldPresentRatePopup);
            serializer.WriteBoolean(autoPostAfterAllInterventionsApproved);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.allowMultipleCarts = deserializer.ReadBoolean();
            this.maxCartNum = deserializer.ReadInt();
            this.weightWarningItems = deserializer.ReadInt();
            this.useOwnPackages = deserializer.ReadBoolean();
            this.allowSplitBill = deserializer.ReadBoolean();
            this.validationTimeoutSec = deserializer.ReadInt();
            this.shouldPresentRatePopup = deserializer.ReadBoolean();
            this.autoPostAfterAllInterventionsApproved = deserializer.ReadBoolean();
        }

        /// <summary>
        /// Lists all eight settings by name with their values, prefixed with the runtime type name.
        /// </summary>
        public override string ToString()
        {
            return
                $"{this.GetType().Name} - allowMultipleCarts: {allowMultipleCarts}, maxCartNum: {maxCartNum}, weightWarningItems: {weightWarningItems}, " +
                $"useOwnPackages: {useOwnPackages}, allowSplitBill: {allowSplitBill}, validationTimeoutSec: {validationTimeoutSec}, shouldPresentRatePopup: {shouldPresentRatePopup}, " +
                $"autoPostAfterAllInterventionsApproved: {autoPostAfterAllInterventionsApproved}";
        }
    }
}
