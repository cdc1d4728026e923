/*
 * Describes a cart by barcode, weight, store and type.
 */
using System;

namespace Shared.MivaLin.Contracts.Model{
public class CartContract {
	public long? id {get;set;}
	public String barcode { get; set; }
	public double weight { get; set; }
	public StoreContract store {get;set;}
	public CartTypeContract? type {get;set;}

	public CartContract() {}

	/// <summary>
	/// id and type accept null, while weight is a plain double.
	/// </summary>
	public CartContract(long? id, string barcode, double weight, StoreContract store, CartTypeContract? type) {
		this.id = id;
		this.barcode = barcode;
		this.weight = weight;
		this.store = store;
		this.type = type;
	}
}
}
