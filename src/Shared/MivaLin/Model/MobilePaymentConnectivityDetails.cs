/*
 * Connection settings for mobile payments: site, rang and merchant identifiers, an HMAC key, two
 * URLs and the minAmountFor3DS threshold. Serialize and Deserialize carry all eight fields in the
 * same fixed order.
 */
using System.Runtime.Serialization;
using Shared;

namespace Shared.MivaLin.Model
{
    public class MobilePaymentConnectivityDetails : ISerializable, IDeserializable<MobilePaymentConnectivityDetails>
    {
        public long id { get; set; }
        public string site { get; set; }
        public string rang { get; set; }
        public string merchantId { get; set; }
        public string hmacKey { get; set; }
        public string dddSecureUrl { get; set; }
        public string paymentUrl { get; set; }
        public double minAmountFor3DS { get; set; }

        public MobilePaymentConnectivityDetails() {}

        /// <summary>
        /// id is not a parameter here, so it stays 0 until it is set or deserialized.
        /// </summary>
        public MobilePaymentConnectivityDetails(string site, string rang, string merchantId, string hmacKey, string dddSecureUrl, string paymentUrl, double minAmountFor3DS)
        {
            this.site = site;
            this.rang = rang;
            this.merchantId = merchantId;
            this.hmacKey = hmacKey;
            this.dddSecureUrl = dddSecureUrl;
            this.paymentUrl = paymentUrl;
            this.minAmountFor3DS = minAmountFor3DS;
        }

        /// <summary>
        /// Order: id, then six strings, then the double. hmacKey is written like any other string,
        /// so the serialized form holds the key as given.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id);
            serializer.WriteString(site);
            serializer.WriteString(rang);
            serializer.WriteString(merchantId);
            serializer.WriteString(hmacKey);
            serializer.WriteString(dddSecureUrl);
            serializer.WriteString(paymentUrl);
            serializer.WriteDouble(minAmountFor3DS);
        }

        /// <summary>
        /// Reads in the Serialize order; moving one read shifts every field after it.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            id = deserializer.ReadLong();
            site = deserializer.ReadString();
            rang = deserializer.ReadString();
            merchantId = deserializer.ReadString();
            hmacKey = deserializer.ReadString();
            dddSecureUrl = deserializer.ReadString();
            paymentUrl = deserializer.ReadString();
            minAmountFor3DS = deserializer.ReadDouble();
        }
    }
}
