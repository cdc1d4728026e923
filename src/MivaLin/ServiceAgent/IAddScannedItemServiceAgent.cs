/*
 * Initialize takes an order id, a barcode string, its entry method and a quantity; it returns
 * void, so the SmartOrder and Shopper arrive through callbackAction.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IAddScannedItemServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, string barcode, Shared.MivaLin.Model.BarcodeEntryMethod entryMethod,
                int quantity, Action<Shared.SmartOrder, Shared.Shopper> callbackAction);
    }
}
