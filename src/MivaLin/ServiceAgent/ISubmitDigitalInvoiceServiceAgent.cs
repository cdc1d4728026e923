/*
 * Service agent contract: Initialize takes an order id, a client name, a document name and an
 * email, and its callback receives a Boolean result.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface ISubmitDigitalInvoiceServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 orderId, String clientName, String cpfDocumentClientName, String clientEmail, Action<Boolean> callbackAction);
    }
}
