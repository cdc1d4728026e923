/*
 * Lifecycle model for the selected store: its name, its id, an ordering-inactive flag, a check for
 * whether a store is selected, and get and set of the BU configuration.
 */
using Shared.MivaLin;

namespace Shared
{
	public interface ISelectedStoreActivityModelInspector : IBaseLifecycleModelInspector
	{
		string StoreName { get; set; }
		long StoreId { get; set; }
		bool IsOrderingInActive { get; set; }
		bool IsStoreSelected();

		void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration);
		SmartBUConfiguration GetSelectedBUConfiguration();
	}
}
