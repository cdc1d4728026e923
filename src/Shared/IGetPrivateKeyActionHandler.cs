/*
 * Action handler configured through a lowercase initialize with a callback that receives a byte
 * array.
 */
using System;

namespace Shared {
    public interface IGetPrivateKeyActionHandler : IActionHandlerBase {
        void initialize(Action<Byte[]> callback);
    }
}
