/*
 * Describes one order-status filter option: its status, whether it is checked, and a localized
 * title. It can be serialized, writing the status and then the checked flag, and Deserialize reads
 * them back in that order.
 */
using System;

namespace Shared
{
    public class OrderFilter : ISerializable, IDeserializable<OrderFilter>
    {
        public OrderFilterStatus Status { get; set; }

        public bool IsChecked { get; set; }

        /// <summary>
        /// Maps each known status to its own localized string key. For example, Paid gives the
        /// localized text for "filterPaid".
        /// </summary>
        public String GetTitle()
        {
            switch (Status)
            {
                case OrderFilterStatus.All:
                    return LanguageUtils.LocalizedString("filterAll");
                case OrderFilterStatus.PendingApproval:
                    return LanguageUtils.LocalizedString("filterPendingApproval");
                case OrderFilterStatus.FailedValidation:
                    return LanguageUtils.LocalizedString("filterFailedValidation");
                case OrderFilterStatus.InProgress:
                    return LanguageUtils.LocalizedString("filterInProgress");
                case OrderFilterStatus.Validated:
                    return LanguageUtils.LocalizedString("filterValidated");
                case OrderFilterStatus.Locked:
                    return LanguageUtils.LocalizedString("filterLocked");
                case OrderFilterStatus.PendingPayment:
                    return LanguageUtils.LocalizedString("filterPendingPayment");
                case OrderFilterStatus.Paid:
                    return LanguageUtils.LocalizedString("filterPaid");
                case OrderFilterStatus.Cancelled:
                    return LanguageUtils.LocalizedString("filterCancelled");
                default:
                    // A status with no case here gives an empty title instead of throwing.
                    return "";
            }
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // Serialize and Deserialize must keep the same field order, enum first and boolean
            // second.
            serializer.WriteEnum(Status);
            serializer.WriteBoolean(IsChecked);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            Status = deserializer.ReadEnum<OrderFilterStatus>();
            IsChecked = deserializer.ReadBoolean();
        }
    }
}
