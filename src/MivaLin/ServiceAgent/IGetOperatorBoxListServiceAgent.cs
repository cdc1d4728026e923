/*
 * Service agent contract: Initialize takes a store id and a callback that receives a list of
 * SmartBox entries.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IGetOperatorBoxListServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 storeId, Action<List<SmartBox>> callback);
    }
}
