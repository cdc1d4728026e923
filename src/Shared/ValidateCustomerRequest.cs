/*
 * Customer validation payload: the customer id, the device id and a memberCardResponse that the
 * constructor fixes. ValidateCustomerRequestBuilder rewrites that field in the serialized JSON.
 */
using Newtonsoft.Json;

namespace Shared
{
    public class ValidateCustomerRequest
    {
        public string customerId { get; }

        public long deviceId { get; }

        public string memberCardResponse { get; }

        public ValidateCustomerRequest(string customerId, long deviceId)
        {
            this.customerId = customerId;
            this.deviceId = deviceId;
            memberCardResponse = "PLACEHOLDER";
        }
    }
}
