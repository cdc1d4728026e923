/*
 * Initialize takes a customer id and delivers a list of SmartOrder; the interface has no access
 * modifier, so it is internal to its assembly.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    interface IGetHistoryServiceAgent : IServiceAgentBase
    {
        void Initialize(string customerId, Action<List<SmartOrder>> callbackAction);
    }
}
