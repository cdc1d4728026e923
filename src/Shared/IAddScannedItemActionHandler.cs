/*
 * Action handler for an order item given as a raw barcode string and quantity, given its inputs
 * through Initialize first.
 */
using System;
using com.mivalin.devices.api;

namespace Shared
{
	public interface IAddScannedItemActionHandler : IActionHandlerBase
	{
		void Initialize(long orderId, string barcode, MivaLin.Model.BarcodeEntryMethod entryMethod, int quantity, System.Action<ActionHandlerOutcome> warningCallback, long? scannedItemId = null);
	}
}
