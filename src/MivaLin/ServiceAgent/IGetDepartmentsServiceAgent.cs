/*
 * Initialize takes no inputs and delivers a list of Department to callbackAction.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetDepartmentsServiceAgent : IServiceAgentBase
    {
        void Initialize(Action<List<Department>> callbackAction);
    }
}
