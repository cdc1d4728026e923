/*
 * Contract for the state behind one item's weight samples: description, sample count, mean and
 * standard deviation, the sample list, edit mode and outlier marking.
 */
using System.Collections.Generic;
using Shared;

namespace com.mivalin.Sampling.core
{
    public interface ISelectedItemWeightSignatureModelInspector: IBaseLifecycleModelInspector, ISavedStateOwner
    {
        string ItemDescription { get; set; }
        int NumberOfSamples { get; set; }
        double AverageWeight { get; set; }
        /// <summary>
        /// Read-only text form of AverageWeight; it has no setter, unlike the numeric value.
        /// </summary>
        string AverageWeightStr { get; }
        double STD { get; set; }
        string StdStr { get; }
        List<Sample> Samples { get; set; }
        bool isEditMode { get; set; }
        string itemId { get; set; }
        string itemBarcode { get; set; }
        bool hasOutliers { get; }

        bool MarkOutlier();
    }
}
