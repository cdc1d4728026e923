/*
 * One scanned line of an order, holding the full item, the quantity and weight, the scan time, the
 * applicable promotions and rewards, any deposit, tag and age restriction data, the sale price,
 * how the barcode was entered, a line type and an optional reliability. SmartOrderContract holds
 * these in items, and reward and intervention contracts refer back to them.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model{

public class ScannedItemContract {
		public long? id {get;set;}
		public long scanTime { get; set; }
		public string scannedBarcode {get;set;}
        public ItemContract item {get;set;}
		public int quantity { get; set; }
		public double weight { get; set; }
		public List<PromotionContract> promotions {get;set;}
		public List<PriceReductionRewardContract> rewards { get; set; }
		public DepositContract depositItem { get; set; }
        public bool hasDeposit { get; set; }
        public bool tagged { get; set; }
        public bool ageRestriction { get; set; }
        public double ageRestrictionValue { get; set; }
		public SalePriceContract salePrice { get; set; }
        public BarcodeEntryMethodContract entryMethod { get; set; }
        public ScannedItemTypeContract type { get; set; }
        /// <summary>
        /// Nullable, so a line can be sent with no reliability at all.
        /// </summary>
        public ReliabilityContract? reliability {get;set;}

		public ScannedItemContract() { }

		/// <summary>
		/// Parameter order differs from property order: scannedBarcode comes second and scanTime
		/// third, so positional callers must follow that order. All lists are stored as given
		/// references.
		/// </summary>
		public ScannedItemContract( long? id,string scannedBarcode, long scanTime, ItemContract item, int quantity, double weight, List<PromotionContract> promotions, List<PriceReductionRewardContract> rewards , DepositContract depositItem, bool hasDeposit, bool tagged, bool ageRestriction, double ageRestrictionValue, SalePriceContract salePrice, BarcodeEntryMethodContract entryMethod, ScannedItemTypeContract type, ReliabilityContract? reliability) {
			this.id = id;
			this.scannedBarcode = scannedBarcode;
			this.scanTime = scanTime;
            this.item = item;
            this.quantity = quantity;
            this.weight = weight;
            this.promotions = promotions;
			this.rewards = rewards;
			this.depositItem = depositItem;
            this.hasDeposit = hasDeposit;
            this.tagged = tagged;
            this.ageRestriction = ageRestriction;
            this.ageRestrictionValue = ageRestrictionValue;
			this.salePrice = salePrice;
            this.entryMethod = entryMethod;
            this.type = type;
            this.reliability = reliability;

		}
	}
}
