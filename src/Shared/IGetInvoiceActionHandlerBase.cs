/*
 * Base action handler configured with an order id and a callback that receives a byte array.
 */
using System;

namespace Shared {
    public interface IGetInvoiceActionHandlerBase : IActionHandlerBase {
        void initialize(Int64 orderId, Action<Byte[]> successCallback);
    }
}
