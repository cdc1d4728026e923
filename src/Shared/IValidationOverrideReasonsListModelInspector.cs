/*
 * Holds the ReasonType list, whether one was chosen and which; reasonSelected takes an int
 * position rather than a ReasonType.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IValidationOverrideReasonsListModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        List<ReasonType> Reasons { get; set; }

        bool UserSelectedReason { get; set; }

        ReasonType SelectedReason { get; set; }

        void reasonSelected(int position);
    }
}
