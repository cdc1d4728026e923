/*
 * Price breakdown for a sold item that can be saved and restored. totalPrice keeps the raw value
 * and rounds to two decimals only when it is read, and totalPriceString formats that rounded
 * value.
 */
using System;

namespace Shared
{
    public class SalePrice : ISerializable, IDeserializable<SalePrice>
    {
        private double _price = 0;

        public double unitPrice { get; set; }
        
        public double grossPrice { get; set; }

        public bool priceOverriden { get; set; }
        
        public double quantityPrice { get; set; }

        /// <summary>
        /// Rounding happens only on read: setting 3.14159 stores 3.14159, and the getter returns
        /// 3.14. Math.Round here rounds midpoints to the even digit.
        /// </summary>
        public double totalPrice { get { return Math.Round(_price, 2); } set { _price = value; } }

        public double depositPrice { get; set; }
        
        public double taxPrice { get; set; }

        public double reward { get; set; }


        public string totalPriceString 
        { 
            // double.ToString uses the current culture, so the decimal separator depends on the
            // device locale.
            get { return totalPrice.ToString(); }
        }

        public SalePrice() 
        {
        }

        public SalePrice(double unitPrice, double grossPrice, double totalPrice,
                         bool priceOverriden, double quantityPrice,
                         double depositPrice, double taxPrice, double reward)
        {
            this.unitPrice = unitPrice;
            this.grossPrice = grossPrice;
            this.totalPrice = totalPrice;
            this.priceOverriden = priceOverriden;
            this.quantityPrice = quantityPrice;
            this.depositPrice = depositPrice;
            this.taxPrice = taxPrice;
            this.reward = reward;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(unitPrice);
            serializer.WriteDouble(grossPrice);
            serializer.WriteBoolean(priceOverriden);
            // The raw _price is written instead of the rounded totalPrice, so full precision
            // survives a save and restore; the field order must match Deserialize.
            serializer.WriteDouble(_price);
            serializer.WriteDouble(quantityPrice);
            serializer.WriteDouble(depositPrice);
            serializer.WriteDouble(taxPrice);
            serializer.WriteDouble(reward);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            unitPrice = deserializer.ReadDouble();
            grossPrice = deserializer.ReadDouble();
            priceOverriden = deserializer.ReadBoolean();
            _price = deserializer.ReadDouble();
            quantityPrice = deserializer.ReadDouble();
            depositPrice = deserializer.ReadDouble();
            taxPrice = deserializer.ReadDouble();
            reward = deserializer.ReadDouble();
        }
    }
}
