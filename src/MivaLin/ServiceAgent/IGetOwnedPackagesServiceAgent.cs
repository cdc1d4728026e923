/*
 * Service agent contract: Initialize takes an order id and a callback that receives a list of
 * ScannedItem packages.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IGetOwnedPackagesServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, Action<List<ScannedItem>> callback);
    }
}
