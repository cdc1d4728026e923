/*
 * Order summary with id, status, totals, validation, intervention results and an active flag. It
 * repeats a subset of the SmartOrderContract fields, without items, carts or shopper.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
	public class OrderHeaderTypeContract
	{
		public long id { get; set; }
		public OrderStatusContract status { get; set; }
		public double totalPrice { get; set; }
		public int totalItems { get; set; }
		public ValidationContract validation { get; set; }
		public List<AbstractInterventionResultContract> interventionResults { get; set; }
		public bool isActive { get; set; }

		public OrderHeaderTypeContract() { }
	}
}
