/*
 * Service agent contract whose Initialize takes the order id, item details and a callback for the
 * resulting order, which may be null.
 */
using System;
using System.Collections.Generic;
using MivaLin.ServiceAgent;
using Shared;
using Shared.MivaLin.Contracts.Model;

namespace com.mivalin.payment.cashier.core
{
	public interface IPostOrderServiceAgent : IServiceAgentBase
	{
		void Initialize(long orderId, List<SplitableScannedItemContract> itemDetails, Action<SmartOrder> callback);
	}
}
