/*
 * Lifecycle model for a selected order header: its id, a read-only id text, the selected admin
 * details tab and a lookup flag.
 */
namespace Shared
{
	public interface ISelectedOrderHeaderModelInspector : IBaseLifecycleModelInspector
	{
		long OrderId { get; set; }
		string OrderIdText { get; }
		AdminOrderDetailsIndex selectedTab { get; set; }
		bool shouldDoOrderLookup { get; set; }
	}
}
