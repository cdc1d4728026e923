/*
 * Service agent contract: Initialize takes an order id and a callback that receives a map from
 * string keys to string arrays.
 */
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IGetLinkedItemServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, Action<Dictionary<String, String[]>> callback);
    }
}
