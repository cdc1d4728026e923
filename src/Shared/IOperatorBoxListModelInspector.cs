/*
 * Lifecycle model that holds a settable list of SmartBox entries.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IOperatorBoxListModelInspector : IBaseLifecycleModelInspector
    {
		List<SmartBox> Boxes { get; set; }
	}
}
