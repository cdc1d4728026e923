/*
 * Full item record that extends the id and type of SimpleItemContract with name, description,
 * barcode, price, an own-item flag, data extenders, weight signatures, extra identifiers and
 * promotions. ScannedItemContract embeds it as item.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model{
	public class ItemContract : SimpleItemContract {
		public string name { get; set; }
		public string description { get; set; }
		public string barcode { get; set; }
		public double price {get; set;}
		public bool isOwn {get;set;}
		public List<ItemDataExtenderContract> dataExtenders {get;set;}
        public List<WeightSignatureDataExtenderContract> signatureDataExtenders { get; set; }
		public WeightSignatureDataExtenderContract weightSignature { get; set; }
		/// <summary>
		/// ItemIdentifierContract overrides neither Equals nor GetHashCode, so this set compares by
		/// reference and keeps two identifiers with the same id and code.
		/// </summary>
		public HashSet<ItemIdentifierContract> additionalIdentifiers { get; set;}
		public List<PromotionContract> promotions {get;set;}

		public ItemContract() { }

        /// <summary>
        /// Sends id and type to the base constructor and stores each list, set and signature as the
        /// given reference, so a null argument leaves that property null.
        /// </summary>
        public ItemContract(string id, string type, string name, string description, string barcode, double price, bool isOwn, List<ItemDataExtenderContract> dataExtenders, List<WeightSignatureDataExtenderContract> signatureDataExtenders, WeightSignatureDataExtenderContract weightSignature, HashSet<ItemIdentifierContract> additionalIdentifiers, List<PromotionContract> promotions) : base(id, type) {
			this.name = name;
			this.description = description;
			this.barcode = barcode;
			this.type = type;
			this.price = price;
            this.isOwn = isOwn;
			this.dataExtenders = dataExtenders;
            this.signatureDataExtenders = signatureDataExtenders;
			this.weightSignature = weightSignature;
			this.additionalIdentifiers = additionalIdentifiers;
			this.promotions = promotions;
		}
	}
}
