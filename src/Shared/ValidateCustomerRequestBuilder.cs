/*
 * Serializes a validation request, then replaces the quoted memberCardResponse value in the JSON
 * text with customerCardContract, unquoted. That field then carries raw JSON, or JSON null when no
 * contract is given.
 */
using Newtonsoft.Json;

namespace Shared
{
    public class ValidateCustomerRequestBuilder
    {
        public string build(string customerId, long deviceId, string customerCardContract)
        {
            var request = new ValidateCustomerRequest(customerId, deviceId);
            return JsonConvert.SerializeObject(request).Replace("\"" + request.memberCardResponse + "\"", customerCardContract ?? "null");
        }
    }
}
