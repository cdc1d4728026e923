/*
 * Declares the done action, fetching bags for a store with a parameterless completion Action, and
 * a price update passed as a string.
 */
using System;
using Shared;

namespace Shared.MivaLin.Interfaces
{
    public interface IBagsManagerDelegate
    {
        void doneButtonPressed();

        void ExecuteGetBagsActionHandler(long storeId, Action getAllBagsResponse);

        void updatePrice(string newPrice);
    }
}
