/*
 * Initialize takes an order id and delivers the invoice as a raw byte array to callback.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IGetInvoiceServiceAgentBase : IServiceAgentBase
    {
        void Initialize(long orderId, Action<byte[]> callback);
    }
}
