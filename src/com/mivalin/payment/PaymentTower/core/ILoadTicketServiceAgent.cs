/*
 * Service agent initialized with station and order ids; results return through a callback taking a
 * SmartOrder and a Shopper.
 */
using Shared;
using System;
using MivaLin.ServiceAgent;

namespace com.mivalin.payment.PaymentTower.core
{
    public interface ILoadTicketServiceAgent : IServiceAgentBase
    {
        void Initialize(string stationId, long orderId, Action<SmartOrder, Shopper> callBack);
    }
}
