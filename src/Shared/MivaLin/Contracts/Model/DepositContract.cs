/*
 * Describes a deposit charge by barcode, description and price; ScannedItemContract carries one as
 * depositItem beside hasDeposit.
 */
namespace Shared.MivaLin.Contracts.Model{
	public class DepositContract {
		public string barcode { get; set; }
		public string description { get; set; }
		public double price { get; set; }

		public DepositContract() { }

		public DepositContract(string barcode, string description, double price) {
			this.barcode = barcode;
			this.description = description;
			this.price = price;
		}
	}
}
