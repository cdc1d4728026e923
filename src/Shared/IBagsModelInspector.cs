/*
 * Lifecycle model contract that holds a list of scanned items as bags, finds the index of a bag
 * and syncs the order with the bags.
 */
namespace Shared
{
	using System.Collections.Generic;
	using Shared.MivaLin;

	public interface IBagsModelInspector : IBaseLifecycleModelInspector
	{
		List<ScannedItem> Bags { get; set; }		
		int getBagIndex(ScannedItem currentScannedItemChange);
		void syncOrderWithBags();

	}
}
