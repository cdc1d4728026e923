/*
 * The lowercase initialize takes no inputs and passes a list of Store to successCallback.
 */
using Shared;
using System;
using System.Collections.Generic;


namespace MivaLin.ServiceAgent
{
    public interface IGetAllStoresServiceAgent : IServiceAgentBase
    {
        void initialize(Action<List<Store>> successCallback);
    }
}
