/*
 * Initialize needs a customer id and device id; the card contract string and errorCallback, which
 * receives a SmartException, default to null.
 */
using System;

namespace Shared
{

    public interface IValidateCustomerActionHandler : IActionHandlerBase
    {
        void Initialize(string customerId,
                        long deviceId,
                        string existingCustomerCardContract = null,
                        Action<SmartException> errorCallback = null);
    }
}
