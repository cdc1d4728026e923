/*
 * Initialize looks up by a cart barcode string and delivers the Cart through callbackAction.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public interface IGetCartServiceAgent : IServiceAgentBase
    {
        void Initialize(string cartBarcode, Action<Shared.Cart> callbackAction);
    }

}
