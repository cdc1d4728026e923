/*
 * Initialize takes the callback first and the store id second, unlike its sibling agents; bags
 * arrive as a list of ScannedItem.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetBagsServiceAgent : IServiceAgentBase
    {
        void Initialize(Action<List<ScannedItem>> callBack, long storeId);
    }
}
