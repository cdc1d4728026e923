/*
 * Obsolete order lookup contract. It takes the same optional ids as IOrderLookupServiceAgent, but
 * its callback receives only the SmartOrder, with no Shopper.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    [Obsolete("OrderLookupV1 is deprecated, please use IOrderLookupServiceAgent instead. [3.14.0]")]
    public interface IOrderLookupV1ServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64? orderId, Int64? deviceId, Action<SmartOrder> callbackAction);
    }

}
