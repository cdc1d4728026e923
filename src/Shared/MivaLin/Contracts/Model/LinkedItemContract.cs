/*
 * Refers to another item by barcode and item id, with a description and a unit count.
 */
namespace Shared.MivaLin.Contracts.Model{
public class LinkedItemContract {
	public string barcode { get; set; }
	public string itemId { get; set; }
	public string description { get; set; }
	public int units { get; set; }

	public LinkedItemContract(){ }
}
}
