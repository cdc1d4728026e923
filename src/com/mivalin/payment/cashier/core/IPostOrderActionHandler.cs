/*
 * Action handler contract whose Initialize hands over the order id and item details before it
 * runs.
 */
using System.Collections.Generic;
using Shared;
using Shared.MivaLin.Contracts.Model;

namespace com.mivalin.payment.cashier.core
{
	public interface IPostOrderActionHandler : IActionHandlerBase
	{
		void Initialize(long orderId, List<SplitableScannedItemContract> itemDetails);
	}
}
