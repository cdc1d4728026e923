/*
 * Response wrapping a single cart contract on top of BaseResponse.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    public class CartServiceResponse : BaseResponse
    {
        public CartContract cart { get; set; }
    }
}
