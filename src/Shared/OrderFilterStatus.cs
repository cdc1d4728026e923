/*
 * Ten filter values from All at 0 to TrackedUser at 9, named differently from OrderStatus.
 */
namespace Shared
{
    public enum OrderFilterStatus
    {
        All,
        PendingApproval,
        FailedValidation,
        InProgress,
        Validated,
        Locked,
        PendingPayment,
        Paid,
        Cancelled,
        TrackedUser
    }
}
