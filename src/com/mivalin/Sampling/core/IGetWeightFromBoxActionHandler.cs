/*
 * Action-handler contract whose only setup input is a box barcode string.
 */
using Shared;
using System;

namespace com.mivalin.Sampling.core {
    public interface IGetWeightFromBoxActionHandler : IActionHandlerBase
    {
        void Initialize(String barcode);
    }
}
