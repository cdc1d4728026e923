/*
 * Price breakdown for a scanned item: unit, gross, total, quantity, deposit and tax amounts, a
 * reward value and a flag for an overridden price. Nothing here derives one amount from another;
 * the producer sets each one.
 */
namespace Shared.MivaLin.Contracts.Model{
	public class SalePriceContract {
		public double unitPrice {get;set;}
		public double grossPrice {get;set;}
		public double totalPrice {get;set;}
		public bool priceOverriden {get;set;}
		public double quantityPrice {get;set;}
		public double depositPrice {get;set;}
		public double taxPrice {get;set;}
		public double reward {get;set;}

		public SalePriceContract() { }

		/// <summary>
		/// Arguments map one to one onto the properties in declaration order.
		/// </summary>
		public SalePriceContract(double unitPrice, double grossPrice, double totalPrice, bool priceOverriden, double quantityPrice, double depositPrice, double taxPrice, double reward) {
			this.unitPrice = unitPrice;
			this.grossPrice = grossPrice;
			this.totalPrice = totalPrice;
			this.priceOverriden = priceOverriden;
			this.quantityPrice = quantityPrice;
			this.depositPrice = depositPrice;
			this.taxPrice = taxPrice;
			this.reward = reward;
		}
	}
}
