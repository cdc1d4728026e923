/*
 * Response wrapping one shopper contract on top of BaseResponse.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Responses
{
    public class ShopperResponse : BaseResponse
    {
        public ShopperContract shopper{ get; set; }
    }
}
