/*
 * Summarizes one order for the admin list: id, status, total, item count, validation and
 * intervention results. GetFilterStatus turns the raw status, the validation check and the
 * intervention check into an OrderFilterStatus category. The list's status filters and CompareTo
 * both use that category, and CompareTo sorts by its priority first and then by id. Serialize and
 * Deserialize handle the same seven fields in the same order, so the two must change together.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class OrderHeaderType : ISerializable, IDeserializable<OrderHeaderType>, IComparable
    {
        public long id { get; set; }

        public OrderStatus status { get; set; }

        public Double totalPrice { get; set; }

        public int totalItems { get; set; }

        public Validation validation { get; set; }

        public List<AbstractInterventionResult> interventionResults { get; set; }

        /// <summary>
        /// Neither non-default constructor sets this, so it stays false unless it is assigned or
        /// deserialized. The order list's unfiltered count only includes headers where it is true.
        /// </summary>
        public Boolean isActive { get; set; }

        public OrderHeaderType() { }

        /// <summary>
        /// isActive is not copied from the order, so headers rebuilt here, as in
        /// SyncOrderHeadersWithOrder, carry false.
        /// </summary>
        public OrderHeaderType(SmartOrder order)
        {
            this.id = order.id;
            this.status = order.status;
            this.totalPrice = order.totalPrice;
            this.totalItems = order.totalItems;
            this.validation = order.validation;
            this.interventionResults = order.interventionResults;
        }

        public OrderHeaderType(long id, OrderStatus status, Double totalPrice, int totalItems, Validation validation, List<AbstractInterventionResult> interventionResults)
        {
            this.id = id;
            this.status = status;
            this.totalPrice = totalPrice;
            this.totalItems = totalItems;
            this.validation = validation;
            this.interventionResults = interventionResults;
        }

        /// <summary>
        /// True as soon as one intervention is triggered and not approved; a null or empty list
        /// gives false. Example: [triggered and approved, triggered and not approved] returns true
        /// at the second entry.
        /// </summary>
        public Boolean CheckInterventionResult()
        {
            if (interventionResults == null)
            {
                return false;
            }

            foreach (var interventionResult in interventionResults)
            {
                if (interventionResult.triggered && !interventionResult.approved)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only Active orders can count as failed. The order needs at least one validation detail
        /// and a last validation whose isSuccessfull is false; a missing validation, empty details
        /// or no last validation give false.
        /// </summary>
        public bool CheckFailureValidations()
        {
            // CHECK if order was validated(means validation was triggered last time) 
            // if yes check if last validation was succesfull 
            if (this.status == OrderStatus.Active)
            {
                if (validation != null && validation.details != null && validation.details.Length > 0 && validation.lastValidation != null && validation.lastValidation.isSuccessfull == false)
                {
                    return true;
                }
                return false;
            }

            return false;
        }

        public int CompareTo(Object obj)
        {
            // Null or a different type compares as equal (0).
            if (obj == null || !(obj is OrderHeaderType))
            {
                return 0;
            }

            OrderHeaderType comparedOrderHeader = obj as OrderHeaderType;

            // Both sides are reduced to categories first. Equal categories sort by ascending id:
            // for two InProgress orders with ids 12 and 7, 12.CompareTo(7) is 1, so 7 sorts first.
            OrderFilterStatus objFilterStatus = GetFilterStatus();
            OrderFilterStatus comparedFilterStatus = comparedOrderHeader.GetFilterStatus();

            // IF OBJECTS HAVE SAME STATUS compare ids
            if (objFilterStatus == comparedFilterStatus)
            {
                // Equal ids compare as equal, including an order compared with itself.
                return this.id.CompareTo(comparedOrderHeader.id);
            }

            // IF THEY ARE DIFFERENT PRIORITIES LIKE PENDING APPROVAL > FAILED_VALIDATION > IN_PROGRESS  > VALIDATED > LOCKED > PENDING PAYMENT > PAID
            // iF ONE OF ORDER PENING APPROVAL RETURN THIS ONE
            if (objFilterStatus == OrderFilterStatus.PendingApproval && comparedFilterStatus != OrderFilterStatus.PendingApproval)
            {
                // Each pair of checks returns -1 when only this side has the category and 1 when
                // only the other side has it, walking from highest to lowest priority.
                return -1;
            }
            if (comparedFilterStatus == OrderFilterStatus.PendingApproval && objFilterStatus != OrderFilterStatus.PendingApproval)
            {
                return 1;
            }
            if (objFilterStatus == OrderFilterStatus.FailedValidation && comparedFilterStatus != OrderFilterStatus.FailedValidation)
            {
                return -1;
            }
            if (comparedFilterStatus == OrderFilterStatus.FailedValidation && objFilterStatus != OrderFilterStatus.FailedValidation)
            {
                return 1;
            }
            if (objFilterStatus == OrderFilterStatus.InProgress && comparedFilterStatus != OrderFilterStatus.InProgress)
            {
                return -1;
            }
            if (comparedFilterStatus == OrderFilterStatus.InProgress && objFilterStatus != OrderFilterStatus.InProgress)
            {
                return 1;
            }
            if (objFilterStatus == OrderFilterStatus.Validated && comparedFilterStatus != OrderFilterStatus.Validated)
            {
                return -1;
            }
            if (comparedFilterStatus == OrderFilterStatus.Validated && objFilterStatus != OrderFilterStatus.Validated)
            {
                return 1;
            }
            if (objFilterStatus == OrderFilterStatus.Locked && comparedFilterStatus != OrderFilterStatus.Locked)
            {
                return -1;
            }
            if (comparedFilterStatus == OrderFilterStatus.Locked && objFilterStatus != OrderFilterStatus.Locked)
            {
                return 1;
            }
            if (objFilterStatus == OrderFilterStatus.PendingPayment && comparedFilterStatus != OrderFilterStatus.PendingPayment)
            {
                return -1;
            }
            if (comparedFilterStatus == OrderFilterStatus.PendingPayment && objFilterStatus != OrderFilterStatus.PendingPayment)
            {
                return 1;
            }
            // Cancelled is not in this chain, so it sorts after all others. Example: a Cancelled
            // order compared with a Paid one reaches the next check and returns 1.
            if (objFilterStatus == OrderFilterStatus.Paid && comparedFilterStatus != OrderFilterStatus.Paid)
            {
                return -1;
            }
            if (comparedFilterStatus == OrderFilterStatus.Paid && objFilterStatus != OrderFilterStatus.Paid)
            {
                return 1;
            }
            return (this.status.CompareTo(comparedOrderHeader.status));
        }

        public OrderFilterStatus GetFilterStatus()
        {
            // Cancelled is also the result for any status not matched below.
            OrderFilterStatus status = OrderFilterStatus.Cancelled;
            // Expired orders are grouped with Cancelled ones.
            if (this.status == OrderStatus.Cancelled || this.status == OrderStatus.Expired)
            {
                status = OrderFilterStatus.Cancelled;
            } else if (CheckFailureValidations())
            {
                // Checked before Active, so an Active order whose last validation failed shows as
                // FailedValidation and not InProgress.
                status = OrderFilterStatus.FailedValidation;
            }
            else if (this.status == OrderStatus.Active)
            {
                status = OrderFilterStatus.InProgress;
            }
            else if (this.status == OrderStatus.Validated)
            {
                status = OrderFilterStatus.Validated;
            }
            else if (this.status == OrderStatus.Locked)
            {
                status = OrderFilterStatus.Locked;
            }
            else if (this.status == OrderStatus.Pending)
            {
                status = OrderFilterStatus.PendingPayment;
            }
            else if (this.status == OrderStatus.Paid)
            {
                status = OrderFilterStatus.Paid;
            }

            // Validated or failed orders with a triggered, unapproved intervention are raised to
            // PendingApproval, the top sort category. Example: Validated plus one such
            // intervention gives PendingApproval.
            if (status == OrderFilterStatus.Validated || status == OrderFilterStatus.FailedValidation)
            {
                bool interventionsNeedApproval = CheckInterventionResult();
                if (interventionsNeedApproval)
                {
                    status = OrderFilterStatus.PendingApproval;
                }
            }

            return status;
        }

        public void Serialize(ISerializer serializer,int flags)
        {

            // The write order here has to match the read order in Deserialize exactly.
            serializer.WriteLong(id);
            serializer.WriteEnum(status);
            serializer.WriteDouble(totalPrice);
            serializer.WriteInt(totalItems);
            serializer.WriteSerializable(validation,flags);
            serializer.WriteSerializableList(interventionResults,flags);
            serializer.WriteBoolean(isActive);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            id = deserializer.ReadLong();
            status = deserializer.ReadEnum<OrderStatus>();
            totalPrice = deserializer.ReadDouble();
            totalItems = deserializer.ReadInt();
            validation = deserializer.ReadDeserializable<Validation>();
            interventionResults = deserializer.ReadDeserializableList<AbstractInterventionResult>();
            isActive = deserializer.ReadBoolean();
        }
    }
}
