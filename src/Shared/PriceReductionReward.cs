/*
 * Records a price reduction granted by a promotion, together with the scanned items it applies to.
 * It serializes the amount, the promotion and the item list in that fixed order.
 */
using System.Collections.Generic;

namespace Shared
{
    public class PriceReductionReward : ISerializable, IDeserializable<PriceReductionReward>
    {
        public double reductionPrice { get; set; }
        public Promotion relatedPormotion { get; set; }
        public List<ScannedItem> relatedItems { get; set; }

        public PriceReductionReward()
        {

        }

        public PriceReductionReward(double reductionPrice, Promotion relatedPormotion, List<ScannedItem> relatedItems)
        {
            this.reductionPrice = reductionPrice;
            this.relatedPormotion = relatedPormotion;
            this.relatedItems = relatedItems;
        }

        /// <summary>
        /// Deserialize reads the same three fields in the same order; changing the order in either
        /// method breaks the round-trip.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(this.reductionPrice);
            serializer.WriteSerializable(this.relatedPormotion, flags);
            serializer.WriteSerializableList(this.relatedItems, flags);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.reductionPrice = deserializer.ReadDouble();
            this.relatedPormotion = deserializer.ReadDeserializable<Promotion>();
            this.relatedItems = deserializer.ReadDeserializableList<ScannedItem>();
        }
    }
}
