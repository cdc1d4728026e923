/*
 * Action handler configured with an array of 64-bit ids.
 */
using System;

namespace Shared
{
    public interface ISendOTHPaymentActionHandler : IActionHandlerBase
    {
        void Initialize(Int64[] ids);
    }
}
