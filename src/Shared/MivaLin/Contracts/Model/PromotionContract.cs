/*
 * Describes a promotion by id, description and barcode, with a minimum quantity and a discounted
 * price. Both are doubles, so the minimum quantity can be fractional.
 */
namespace Shared.MivaLin.Contracts.Model{
public class PromotionContract {
	public long? id { get; set; }
	public string description { get; set; }
	public double minimumQuantity { get; set; }
	public double discountedPrice { get; set; }
	public string barcode { get; set; }

	public PromotionContract() { }

	/// <summary>
	/// Stores all five arguments as given; id may be null.
	/// </summary>
	public PromotionContract(long? id, string description, double minimumQuantity, double discountedPrice, string barcode) {
		this.id = id;
		this.description = description;
		this.minimumQuantity = minimumQuantity;
		this.discountedPrice = discountedPrice;
		this.barcode = barcode;
	}
}
}
