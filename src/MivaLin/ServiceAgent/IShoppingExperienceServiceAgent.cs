/*
 * Service agent contract: Initialize takes a star rating, a text and an order id, and a success
 * callback that receives no arguments.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IShoppingExperienceServiceAgent : IServiceAgentBase
    {
        void Initialize(double stars, String text, Int64 orderId, Action successCallback);
    }
}
