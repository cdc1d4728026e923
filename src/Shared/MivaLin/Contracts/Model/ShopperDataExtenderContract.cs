/*
 * Extension record for a shopper with a nullable id and a shopper string; ShopperContract lists
 * these.
 */
namespace Shared.MivaLin.Contracts.Model{
public class ShopperDataExtenderContract {
	public long? id { get; set; }
	public string shopper {get;set;}

		public ShopperDataExtenderContract() { }

		public ShopperDataExtenderContract(long? id, string shopper) { 
			this.id = id;
			this.shopper = shopper;
		}
	}
}
