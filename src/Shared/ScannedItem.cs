/*
 * Serializable record of one scanned line in the basket: barcode, item, quantity, weight, pricing,
 * promotions, deposit and verification counts. Prices are derived from the sale price and deposit,
 * falling back to 0 when either is absent. Two items count as equal by id, weight, quantity and
 * barcode. Serialize and Deserialize share one fixed field order, so a field added to one must be
 * added at the same place in the other.
 */
using Shared.MivaLin.Model;

namespace Shared
{
	public class ScannedItem : ISerializable, IDeserializable<ScannedItem>
    {
		public long? id { get; set; }
		public string scannedBarcode { get; set; }
		public Item item { get; set; }
		public long scanTime { get; set; }
		public int quantity { get; set; }
		public double weight { get; set; }
		
		public int pos { get; set; }
		public System.Collections.Generic.List<Promotion> promotions { get; set; }
		public System.Collections.Generic.List<PriceReductionReward> rewards { get; set; }
		public Deposit depositItem { get; set; }
		public bool hasDeposit { get; set; }
		public bool tagged { get; set; }
		public bool ageRestriction { get; set; }
		public double ageRestrictionValue { get; set; }
		public SalePrice salePrice { get; set; }
		public BarcodeEntryMethod entryMethod { get; set; }
		public ScannedItemType type { get; set; }
		public Reliability? reliability { get; set; }

		public int splittedQuantity { get; set; }
		public int adminVerificationQuantity { get; set; }

        /// <summary>
        /// Total line price, or 0 when there is no sale price.
        /// </summary>
        public double price => this.salePrice?.totalPrice ?? 0;
        /// <summary>
        /// Adds the deposit to the unit price: unit 2.50 with a 0.25 deposit gives 2.75. With no
        /// sale price the nullable sum is null, so the result is 0 even when a deposit exists.
        /// </summary>
        public double unitPrice => (this.salePrice?.unitPrice + depositPrice) ?? 0;

        private double depositPrice => this.depositItem?.price ?? 0;

        /// <summary>
        /// Only the first element is checked for null, so a list of [null, promo] reports no
        /// promotions.
        /// </summary>
        public bool hasPromos => this.promotions != null && this.promotions.Count > 0 && this.promotions[0] != null;

        public bool hasRewards => this.rewards != null && this.rewards.Count > 0 && this.rewards[0] != null;



        public ScannedItem()  
        {
        }

        /// <summary>
        /// Copies only id, item, type, quantity, sale price, promotions, rewards, barcode and entry
        /// method. Weight, scan time, deposit, the flags, reliability, pos and the quantity
        /// counters stay at their defaults. The list and object references are shared with the
        /// source.
        /// </summary>
        public ScannedItem(ScannedItem scannedItem)
        {
            this.id = scannedItem.id;
            this.item = scannedItem.item;
            this.type = scannedItem.type;
            this.quantity = scannedItem.quantity;
            this.salePrice = scannedItem.salePrice;
            this.promotions = scannedItem.promotions;
            this.rewards = scannedItem.rewards;
            this.scannedBarcode = scannedItem.scannedBarcode;
            this.entryMethod = scannedItem.entryMethod;
		}

        public ScannedItem(long? id, string scannedBarcode, long scanTime, Item item, int quantity, double weight, System.Collections.Generic.List<Promotion> promotions, System.Collections.Generic.List<PriceReductionReward> rewards, Deposit depositItem, bool hasDeposit, bool tagged, bool ageRestriction, double ageRestrictionValue, SalePrice salePrice, BarcodeEntryMethod entryMethod, ScannedItemType type, Reliability? reliability)
        {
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

		/// <summary>
		/// Two items are equal when id, weight, quantity and barcode all match; two null ids match
		/// each other.
		/// </summary>
		public override bool Equals(object other)
		{
			if (other != null && other is ScannedItem) 
            {
                ScannedItem item = (ScannedItem)other;
                bool areEqual = ((this.id == item.id) && (this.weight == item.weight) && this.quantity == item.quantity && this.scannedBarcode == item.scannedBarcode);
                return areEqual;
			}

			return false;
		}

		/// <summary>
		/// Hashes only id and weight, a subset of the fields Equals compares, so equal items get
		/// equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			int idHashCode = this.id == null ? 0 : this.id.GetHashCode();
            int weightCode = this.weight.GetHashCode();

            return idHashCode ^ weightCode;
		}


		public void Serialize(ISerializer serializer, int flags)
		{
            // A null id is written as -1 because the serializer writes a plain long here.
            serializer.WriteLong(this.id ?? -1);
            serializer.WriteString(this.scannedBarcode);
			serializer.WriteLong(scanTime);
			serializer.WriteSerializable(item, flags);
			serializer.WriteInt(quantity);
			serializer.WriteDouble(weight);
			serializer.WriteSerializableList(promotions, flags);
			serializer.WriteSerializableList(rewards,flags);
			serializer.WriteSerializable(depositItem, flags);
			serializer.WriteBoolean(hasDeposit);
			serializer.WriteBoolean(tagged);
			serializer.WriteBoolean(ageRestriction);
			serializer.WriteDouble(ageRestrictionValue);
			serializer.WriteSerializable(salePrice, flags);
			// The flags are passed on to every nested serializable.
			serializer.WriteSerializable(entryMethod, flags);
			serializer.WriteEnum(type);
			serializer.WriteEnum(reliability);
			// pos and the two quantity counters are written last, after reliability; Deserialize
			// reads them in the same position.
			serializer.WriteInt(pos);
            serializer.WriteInt(splittedQuantity);
			serializer.WriteInt(adminVerificationQuantity);
		}

        public void Deserialize(IDeserializer deserializer)
        {
            var id = deserializer.ReadLong();

            // Any negative value, not only -1, is treated as no id and leaves this.id unchanged,
            // which is null on a new instance.
            if (id >= 0)
            {
                this.id = id;
            }

            this.scannedBarcode = deserializer.ReadString();
            this.scanTime = deserializer.ReadLong();
            this.item = deserializer.ReadDeserializable<Item>();
            this.quantity = deserializer.ReadInt();
            this.weight = deserializer.ReadDouble();
            this.promotions = deserializer.ReadDeserializableList<Promotion>();
            this.rewards = deserializer.ReadDeserializableList<PriceReductionReward>();
            this.depositItem = deserializer.ReadDeserializable<Deposit>();
            this.hasDeposit = deserializer.ReadBoolean();
            this.tagged = deserializer.ReadBoolean();
            this.ageRestriction = deserializer.ReadBoolean();
            this.ageRestrictionValue = deserializer.ReadDouble();
            this.salePrice = deserializer.ReadDeserializable<SalePrice>();
            this.entryMethod = deserializer.ReadDeserializable<BarcodeEntryMethod>();
            this.type = deserializer.ReadEnum<ScannedItemType>();
            this.reliability = deserializer.ReadEnum<Reliability>();
            this.pos = deserializer.ReadInt();
            this.splittedQuantity = deserializer.ReadInt();
            this.adminVerificationQuantity = deserializer.ReadInt();
        }

		public override string ToString()
		{
			// Concatenating "" with the id turns a null id into empty text.
			return string.Format("id: {0} - type: {1} - quantity: {2} - scannedBarcode: {3} - scanTime: {4} - weight: {5} - hasDeposit: {6} "
								 + "- tagged: {7} - ageRestriction: {8} - ageRestrictionValue: {9} - reliability: {10}","" + id, type, quantity,
				                 scannedBarcode, scanTime, weight, hasDeposit, tagged, ageRestriction, ageRestrictionValue, reliability);
		}
	}
}
