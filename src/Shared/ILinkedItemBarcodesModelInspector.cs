/*
 * Lifecycle model that holds linked barcodes as a map from a string key to a string array.
 */
using System.Collections.Generic;

namespace Shared
{
	public interface ILinkedItemBarcodesModelInspector : IBaseLifecycleModelInspector
	{
		Dictionary<string, string[]> linkedBarcodes { get; set; }
	}
}
