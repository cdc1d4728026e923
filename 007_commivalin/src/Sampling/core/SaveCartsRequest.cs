using System.Collections.Generic;
using System.Linq;
using Shared;
using Shared.MivaLin.Model;
using Shared.MivaLin.Contracts.Model;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// The carts to save with their measured tare weight and type.
	/// </summary>
	public class SaveCartsRequest
	{
		public List<CartContract> carts { get; }

		public SaveCartsRequest(Cart[] carts)
		{
			this.carts = carts.Select(c => new CartContract(c.id, c.barcode, c.weight, null,
				c.type == null ? (CartTypeContract?)null : c.type == CartType.Basket ? CartTypeContract.BASKET : CartTypeContract.TROLLEY)).ToList();
		}
	}

	public class SaveCartsResponse : BaseResponse
	{
		public List<long> cartIds { get; set; }
	}
}
