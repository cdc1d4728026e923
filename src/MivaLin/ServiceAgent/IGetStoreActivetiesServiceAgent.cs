/*
 * Service agent contract: Initialize takes a user id and an isV4 flag, and its callback receives a
 * list of StoreActivity entries.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace MivaLin.ServiceAgent
{
    public interface IGetStoreActivetiesServiceAgent : IServiceAgentBase
    {
        void Initialize(Int64 userId, bool isV4, Action<List<StoreActivity>> storeActivities);
    }
}
