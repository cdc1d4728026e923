/*
 * Counts an order's intervention results that were triggered but not approved and publishes the
 * count as a bindable property; Clear sets it back to zero.
 */
using MvvmCross.ViewModels;
namespace Shared
{
    public class InterventionModelInspector : MvxNotifyPropertyChanged, IInterventionModelInspector
    {
        private int _interventionCount;
        /// <summary>
        /// The private setter raises a change notification on every assignment, even when the value
        /// is unchanged.
        /// </summary>
        public int UnapprovedInterventionCount { get { return _interventionCount; } private set { _interventionCount = value; RaisePropertyChanged(() => UnapprovedInterventionCount); } }

        public void CalculateUnapprovedInterventionCount(SmartOrder order)
        {
            int count = 0;

            foreach (var result in order.interventionResults)
            {
                if (result.triggered && !result.approved)
                    count++;
            }

            UnapprovedInterventionCount = count;
        }

        public void Clear()
        {
            UnapprovedInterventionCount = 0;
        }
    }
}
