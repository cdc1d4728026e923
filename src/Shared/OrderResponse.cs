/*
 * Response that carries one order contract along with the shared header.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class OrderResponse : BaseResponse
    {
        public SmartOrderContract order { get; set; }
    }
}
