/*
 * Shopper record with private setters, filled either through the full constructor or by
 * Deserialize. Serialize and Deserialize handle the same nine fields in the same order and with
 * matching types. A field added to one must be added to the other at the same position, or saved
 * shopper data will be misread.
 */
using System.Collections.Generic;

namespace Shared {
    public class Shopper : ISerializable, IDeserializable<Shopper> {

        #region Public Properties

        public long id { get; private set; }
        public string name { get; private set; }
        public string customerId { get; private set;}
        public List<ShopperDataExtender> dataExtenders { get; private set;}
        public string approvedEula { get; private set; }
        public TrustLabel trustLabel { get; private set; }
        public double trustLevelScore { get; private set; }
        public bool blocked { get; private set; }
        public bool hasPaidTransaction { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an instance with default values so that Deserialize can fill it.
        /// </summary>
        public Shopper() { }

        /// <summary>
        /// The dataExtenders list is stored by reference, not copied.
        /// </summary>
        public Shopper(long id, string name, string customerId, List<ShopperDataExtender> dataExtenders,
            string approvedEula, TrustLabel trustLabel, double trustLevelScore, bool blocked, bool hasPaidTransaction) {
            this.id = id;
            this.name = name;
            this.customerId = customerId;
            this.dataExtenders = dataExtenders;
            this.approvedEula = approvedEula;
            this.trustLabel = trustLabel;
            this.trustLevelScore = trustLevelScore;
            this.blocked = blocked;
            this.hasPaidTransaction = hasPaidTransaction;
        }

        #endregion

        #region ISerializable

        public void Serialize(ISerializer serializer, int flags){
            serializer.WriteLong(id);
            serializer.WriteString(name);
            serializer.WriteString(customerId);
            serializer.WriteSerializableList<ShopperDataExtender>(dataExtenders, flags);
            serializer.WriteString(approvedEula);

            // The enum and the double sit between the strings and the two booleans; Deserialize
            // reads them in exactly this sequence.
            serializer.WriteEnum(trustLabel);
            serializer.WriteDouble(trustLevelScore);

            serializer.WriteBoolean(blocked);
            serializer.WriteBoolean(hasPaidTransaction);
        }

        #endregion

        #region IDeserializable

        /// <summary>
        /// Overwrites every field in Serialize's order. Swapping blocked and hasPaidTransaction
        /// here, for example, would silently exchange their values.
        /// </summary>
        public void Deserialize(IDeserializer deserializer){
            id = deserializer.ReadLong();
            name = deserializer.ReadString();
            customerId = deserializer.ReadString();
            dataExtenders = deserializer.ReadDeserializableList<ShopperDataExtender>();
            approvedEula = deserializer.ReadString();

            trustLabel = deserializer.ReadEnum<TrustLabel>();
            trustLevelScore = deserializer.ReadDouble();

            blocked = deserializer.ReadBoolean();
            hasPaidTransaction = deserializer.ReadBoolean();
        }

        #endregion
    }
}
