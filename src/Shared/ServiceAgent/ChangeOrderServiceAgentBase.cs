/*
 * Base for service agents whose responses carry an order. A warning with the
 * admin-service-inactive code is thrown as an OrderSmartWarning carrying the converted order and
 * shopper, instead of going through the base warning handling. Every other warning takes the base
 * path.
 */
using System;
using Newtonsoft.Json;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Contracts.Converters;

namespace Shared.ServiceAgent
{
    public abstract class ChangeOrderServiceAgentBase<TResponseBase> : SmartResponseServiceAgentBase<TResponseBase> where TResponseBase : OrderResponse
    {
        protected Action<SmartOrder, Shopper> callbackAction;

        /// <summary>
        /// The converter instances are created once per agent and reused for every response.
        /// </summary>
        SmartOrderConverter smartOrderConverter = new SmartOrderConverter();
        ShopperConverter shopperConverter = new ShopperConverter();

		protected override bool ReportWarning(SmartWarning smartWarning, Action<TResponseBase> successCallback, TResponseBase response)
        {
            if (smartWarning.code == SmartException.AdminServiceInactiveExceptionCode)
            {
                throw createWarningFromResponse(smartWarning, successCallback, response);
            }
            else
            {
                return base.ReportWarning(smartWarning, successCallback, response);
            }
        }

        protected SmartOrder convertSmartOrder(TResponseBase response)
        {
            // A null response or order reaches the converter as null through the ?. chain.
            return smartOrderConverter.Convert(response?.order); 
        }

        protected Shopper convertShopper(TResponseBase response)
        {
            return shopperConverter.Convert(response?.order?.shopper);
        }

        protected SmartWarning createWarningFromResponse(SmartWarning smartWarning, Action<TResponseBase> successCallback, TResponseBase response)
        {
            var shopper = convertShopper(response);
            var order = convertSmartOrder(response);

            return new OrderSmartWarning(smartWarning, order, shopper);
        }
    }
}
