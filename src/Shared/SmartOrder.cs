/*
 * Models an order with its store, carts, scanned items, item errors, totals, status, checkout
 * time, score, rewards, validation and intervention results. Serialize and Deserialize define a
 * fixed field order. The nullable external id and checkout time travel as -1 and are restored as
 * null. checkoutTimeStr turns the checkout time into a day/month/year string.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class SmartOrder : ISerializable, IDeserializable<SmartOrder>
	{
		public long id 									{ get; set; }
        public long? externalOrderId                    { get; set; }
        public string memberId 							{ get; set; }

		public Store store								{ get; set; }

		public List<Cart> carts 						{ get; set; }
		public List<ScannedItem> items					{ get; set; }
        public List<ItemErrorDto> itemErrors            { get; set; }
        
        public double totalPrice 						{ get; set; }
        public double totalGrossPrice 					{ get; set; }
		public double totalDiscount 					{ get; set; }
        public int totalItems 							{ get; set; }

        public OrderStatus status 						{ get; set; }
        public long? checkoutTime              { get; set; }

        public Score score                              { get; set; }
        public List<PriceReductionReward> rewards       { get; set; }
        public Validation validation                    { get; set; }
		public List<AbstractInterventionResult> interventionResults { get; set; }
		public bool reversed 							{ get; set; }

		// Operator Order Validation
		public double weightGap							{ get; set; }
        public string calculatedProbability             { get; set; }

        #region Computed properties
        /// <summary>
        /// Treats checkoutTime as milliseconds since the Unix epoch in UTC. For example, 86400000
        /// gives 02/01/1970, and a null time falls back to 0 and gives 01/01/1970. The '/' in the
        /// format is replaced by the current culture's date separator.
        /// </summary>
        public string checkoutTimeStr => new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(checkoutTime ?? 0)
                                .ToString("dd/MM/yyyy");
        #endregion Computed properties

        /// <summary>
        /// Only items and interventionResults start as empty lists; carts, itemErrors and rewards
        /// stay null. id starts at -99 until it is set or deserialized.
        /// </summary>
        public SmartOrder()
        {
            items = new List<ScannedItem>();
			interventionResults = new List<AbstractInterventionResult>() ;
			id = -99;
        }        

        /// <summary>
        /// Stores the given references as they are. reversed, weightGap and calculatedProbability
        /// keep their defaults.
        /// </summary>
        public SmartOrder(long id, long? externalOrderId, string memberId, Store store, List<Cart> carts,
                          List<ScannedItem> items, List<ItemErrorDto> itemErrors, double totalPrice, double totalGrossPrice, double totalDiscount, int totalItems, 
                          OrderStatus status, long? checkoutTime, Score score, List<PriceReductionReward> rewards, Validation validation,
						  List<AbstractInterventionResult> interventionResults)
        {
            this.id = id;
            this.externalOrderId = externalOrderId;
            this.memberId = memberId;
            this.store = store;
            this.carts = carts;
            this.items = items;
            this.itemErrors = itemErrors;
            this.totalPrice = totalPrice;
            this.totalGrossPrice = totalGrossPrice;
            this.totalDiscount = totalDiscount;
            this.totalItems = totalItems;
            this.status = status;
            this.checkoutTime = checkoutTime;
            this.score = score;
            this.rewards = rewards;
            this.validation = validation;
            this.interventionResults = interventionResults;
        }

        /// <summary>
        /// This order is the wire format. Deserialize reads each field at the same position, so a
        /// field added here must be added at the same place there. The two nullable longs are
        /// written as -1 when they are null.
        /// </summary>
        public void Serialize (ISerializer serializer, int flags)
        {
            serializer.WriteLong(id);
            serializer.WriteLong(externalOrderId ?? -1);
            serializer.WriteString (memberId);
            serializer.WriteSerializable(store, flags);
            serializer.WriteSerializableList<Cart>(carts, flags);
            serializer.WriteSerializableList<ScannedItem>(items, flags);
            serializer.WriteSerializableList<ItemErrorDto>(itemErrors, flags);
            serializer.WriteDouble(totalPrice);
            serializer.WriteDouble(totalGrossPrice);
            serializer.WriteDouble(totalDiscount);
            serializer.WriteInt(totalItems);
            serializer.WriteEnum(status);
            serializer.WriteLong (checkoutTime ?? -1);
            serializer.WriteSerializable(score, flags);
            serializer.WriteSerializableList<PriceReductionReward>(rewards, flags);
            serializer.WriteSerializable(validation, flags);
			serializer.WriteSerializableList<AbstractInterventionResult>(interventionResults, flags);
			serializer.WriteBoolean(reversed);
            serializer.WriteDouble(weightGap);
            serializer.WriteString(calculatedProbability);

        }

        public void Deserialize (IDeserializer deserializer)
        {
            id = deserializer.ReadLong();
            // A negative stored value leaves externalOrderId unassigned, which means null on a
            // fresh order; this is how the -1 written for null is turned back.
            long externalOrderId = deserializer.ReadLong();
            if(externalOrderId >= 0) this.externalOrderId = externalOrderId;
            memberId = deserializer.ReadString();
            store = deserializer.ReadDeserializable<Store>();
            carts = deserializer.ReadDeserializableList<Cart>();
            items = deserializer.ReadDeserializableList<ScannedItem>();
            itemErrors = deserializer.ReadDeserializableList<ItemErrorDto>();
            totalPrice = deserializer.ReadDouble();
            totalGrossPrice = deserializer.ReadDouble();
            totalDiscount = deserializer.ReadDouble();
            totalItems = deserializer.ReadInt();
            status = deserializer.ReadEnum<OrderStatus>();
            // Uses the same -1 convention as externalOrderId.
            long checkoutTime = deserializer.ReadLong();
            if(checkoutTime >= 0) this.checkoutTime = checkoutTime;
            score = deserializer.ReadDeserializable<Score>();
            rewards = deserializer.ReadDeserializableList<PriceReductionReward>();
            validation = deserializer.ReadDeserializable<Validation>();
			interventionResults = deserializer.ReadDeserializableList<AbstractInterventionResult> ();
			// reversed, weightGap and calculatedProbability come last, matching the tail of
			// Serialize.
			reversed = deserializer.ReadBoolean();
            weightGap = deserializer.ReadDouble();
            calculatedProbability = deserializer.ReadString();
        }

        /// <summary>
        /// A one-line summary for logs; it leaves out the store, carts, items and other nested
        /// objects.
        /// </summary>
        public override string ToString()
        {
            return $"id: {id} - status: {status} - memberId: {memberId} - totalPrice: {totalPrice} - totalGrossPrice: {totalGrossPrice} - totalDiscount: {totalDiscount} - totalItems: {totalItems} " +
                $"- id: {id} - checkoutTime: {checkoutTime} - reversed: {reversed} - weightGap: {weightGap} - calculatedProbability: {calculatedProbability}";
        }
    }
}
