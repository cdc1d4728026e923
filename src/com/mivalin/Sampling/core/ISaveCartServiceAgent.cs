/*
 * Service-agent contract set up with an array of carts and a callback that receives a list of
 * Int64 ids.
 */
using Shared;
using MivaLin.ServiceAgent;
using System;
using System.Collections.Generic;

namespace com.mivalin.Sampling.core
{
    public interface ISaveCartServiceAgent : IServiceAgentBase
    {
        void initialize(Cart[] carts, Action<List<Int64>> cartIdsCallback);
    }
}
