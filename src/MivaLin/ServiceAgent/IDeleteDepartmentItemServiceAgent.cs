/*
 * Initialize takes the order id, the ScannedItem itself rather than an id, and the entry method;
 * the updated SmartOrder and Shopper come back through callbackAction.
 */
using System;
using Shared;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
    public interface IDeleteDepartmentItemServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, ScannedItem scannedItem, BarcodeEntryMethod entryMethod, Action<Shared.SmartOrder, Shared.Shopper> callbackAction);
    }
}
