/*
 * Builds the ordered list of order-status filters for the order filter view. All is always first.
 * PendingApproval and Locked are added at fixed positions only when their virtual hooks return
 * true, and the other six statuses are always added. With the default hooks PendingApproval is
 * included and Locked is not, giving eight filters; a subclass turning on Locked gets nine, with
 * Locked between Validated and PendingPayment.
 */
using System.Collections.Generic;

namespace Shared
{
    public class OrderFilterViewDataSource: IOrderFilterViewDataSource
    {
        public List<OrderFilter> GetFilters()
        {
            var orderFilters = new List<OrderFilter>();
            orderFilters.Add(new OrderFilter { Status = OrderFilterStatus.All });
            // Inserted just after All, only when the hook allows it; true by default.
            if (this.pendingApprovalSupported())
            {
                orderFilters.Add(new OrderFilter { Status = OrderFilterStatus.PendingApproval });
            }
            orderFilters.Add(new OrderFilter { Status = OrderFilterStatus.FailedValidation });
            orderFilters.Add(new OrderFilter { Status = OrderFilterStatus.InProgress});
            orderFilters.Add(new OrderFilter { Status = OrderFilterStatus.Validated });
            // Left out by default, since lockedOrderSupported returns false unless a subclass
            // overrides it.
            if (this.lockedOrderSupported())
            {
                orderFilters.Add(new OrderFilter { Status = OrderFilterStatus.Locked });    
            }
            orderFilters.Add(new OrderFilter { Status = OrderFilterStatus.PendingPayment });
            orderFilters.Add(new OrderFilter { Status = OrderFilterStatus.Paid });
            orderFilters.Add(new OrderFilter { Status = OrderFilterStatus.Cancelled });
            // A new list is built on each call, so callers may change it without affecting later
            // calls.
            return orderFilters;
        }

        protected virtual bool lockedOrderSupported()
        {
            return false;
        }

        protected virtual bool pendingApprovalSupported()
        {
            return true;
        }
    }
}
