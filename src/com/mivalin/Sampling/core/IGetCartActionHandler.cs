/*
 * Action-handler contract whose only setup input is a cart barcode string.
 */
using Shared;
using System;

namespace com.mivalin.Sampling.core {
	public interface IGetCartActionHandler : IActionHandlerBase
    {
        void Initialize(String cartBarcode);
    }
}
