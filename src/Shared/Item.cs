/*
 * Product model holding identity, text, price, an ownership flag, barcode, image, data extenders,
 * extra identifiers, promotions and one weight signature. The weight figures (average, standard
 * deviation, vsc, samples) are read through weightSignature, and each has a fallback for when it
 * is null. Serialize and Deserialize move thirteen fields in one fixed order, so the two methods
 * must change together. Through the product-params accessors an Item reports its id and barcode
 * but never a scanned barcode.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
    public class Item : IProductParamsProvider, ISerializable, IDeserializable<Item>
    {
        public string type { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public double price { get; set; }
        public bool isOwn { get; set; }
        public List<ItemDataExtender> dataExtenders { get; set; }
        public List<WeightSignatureDataExtender> signatureDataExtenders { get; set; }
        public WeightSignatureDataExtender weightSignature { get; set; }
        public List<ItemIdentifier> additionalIdentifiers { get; set; }
        public string barcode { get; set; }
        public string image { get; set; }
        public List<Promotion> promotions { get; set; }
        /// <summary>
        /// Only this assembly can set it. No constructor sets it, and Serialize does not write it,
        /// so it is lost on a round trip.
        /// </summary>
        public object lastWeight { get; internal set; }

        /// <summary>
        /// Returns 0 when no weight signature is attached, so callers need no null check. A missing
        /// signature therefore looks the same as a zero average.
        /// </summary>
        public double avgWeight
        {
            get { return this.weightSignature == null ? 0 : this.weightSignature.avgWeight;}
        }

        /// <summary>
        /// Same fallback as avgWeight: 0 when weightSignature is null.
        /// </summary>
        public double stdDev
        {
            get { return this.weightSignature == null ? 0 : this.weightSignature.stdDev; }
        }

        /// <summary>
        /// Returns the string "0", not null, when no weight signature is attached.
        /// </summary>
        public string vsc
        {
            get { return this.weightSignature == null ? "0" : this.weightSignature.vsc; }
        }

        /// <summary>
        /// Price rounded to two decimals, followed by one trailing space and no currency symbol.
        /// For example, 3.14159 becomes "3.14 ". Math.Round rounds midpoints to even by default,
        /// and the double is formatted with the current culture's decimal separator.
        /// </summary>
        public string localePrice 
        {
            get { return Math.Round(this.price, 2) + " " ; }
        }

        public Item()
        {

        }

        /// <summary>
        /// Stores each reference argument as given, so the lists are shared with the caller, not
        /// copied. image and lastWeight are left unset.
        /// </summary>
        public Item(string id, string name, string description, string barcode,string type,
                    double price, bool isOwn, List<ItemDataExtender> dataExtenders,
                                      List<WeightSignatureDataExtender> signatureDataExtenders, WeightSignatureDataExtender weightSignature,
                                      List<ItemIdentifier> additionalIdentifiers, List<Promotion> promotions)
        {
            this.id = id;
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

        /// <summary>
        /// Reading returns null when there is no weight signature. The setter writes into
        /// weightSignature, so a signature must be attached before samples is assigned.
        /// </summary>
        public List<Sample> samples
        {
            get { return this.weightSignature == null? null : this.weightSignature.samples;  }
            set { this.weightSignature.samples = value; }
        }

        // Methods

        public string getId()
        {
            return id;
        }

        public string getBarcode()
        {
            return barcode;
        }

        public string getScannedBarcode()
        {
            // An Item has no scanned barcode of its own, so this always returns null.
            return null;
        }

        // Serializable methods

        public void Serialize(ISerializer serializer, int flags)
        {
            // This order is the wire format. Deserialize reads the same thirteen values in the
            // same sequence, so adding, removing or reordering a field here needs the same change
            // there.
            serializer.WriteString(type);
            serializer.WriteString(id);
            serializer.WriteString(name);
            serializer.WriteString(description);
            serializer.WriteDouble(price);
            serializer.WriteBoolean(isOwn);
            // flags is passed unchanged to every nested serializable and list.
            serializer.WriteSerializableList(dataExtenders, flags);
            serializer.WriteSerializableList(signatureDataExtenders, flags);
            serializer.WriteSerializable(weightSignature, flags);
            serializer.WriteSerializableList(additionalIdentifiers, flags);
            serializer.WriteString(barcode);
            serializer.WriteString(image);
            serializer.WriteSerializableList(promotions, flags);
        }

        /// <summary>
        /// Reads exactly in Serialize's order. A mismatch at any step would shift every later value
        /// into the wrong field or type.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            type = deserializer.ReadString();
            id = deserializer.ReadString();
            name = deserializer.ReadString();
            description = deserializer.ReadString();
            price = deserializer.ReadDouble();
            isOwn = deserializer.ReadBoolean();
            dataExtenders = deserializer.ReadDeserializableList<ItemDataExtender>();
            signatureDataExtenders = deserializer.ReadDeserializableList<WeightSignatureDataExtender>();
            weightSignature = deserializer.ReadDeserializable<WeightSignatureDataExtender>();
            additionalIdentifiers = deserializer.ReadDeserializableList<ItemIdentifier>();
            barcode = deserializer.ReadString();
            image = deserializer.ReadString();
            promotions = deserializer.ReadDeserializableList<Promotion>();
        }

        /// <summary>
        /// Prints only the scalar fields. The lists, the weight signature and promotions are left
        /// out, and the price is shown unrounded, unlike localePrice.
        /// </summary>
        public override string ToString()
        {
            return string.Format("id: {0} - type: {1} - name: {2} - description: {3} - price: {4} - isOwn: {5} - barcode: {6} - image: {7}",
                                 id, type, name, description, price, isOwn, barcode, image);
        }
    }
}
