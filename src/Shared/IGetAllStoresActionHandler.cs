/*
 * Action handler configured with a callback that receives a list of stores.
 */
using System;
using System.Collections.Generic;

namespace Shared {
    public interface IGetAllStoresActionHandler : IActionHandlerBase {
        void initialize(Action<List<Store>> callback);
    }
}
