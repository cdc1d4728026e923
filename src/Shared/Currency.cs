/*
 * A currency record of code, symbol and name that round-trips through the app's serializer.
 */
using System;
using Newtonsoft.Json;

namespace Shared
{
    public class Currency : ISerializable, IDeserializable<Currency>
    {
        #region properties

        public String code
        {
            get;
            // The private setters mean only the constructors and Deserialize change these values.
            private set;
        }

        public String symbol
        {
            get;
            private set;
        }

        public String name
        {
            get;
            private set;
        }

        #endregion

        #region constructor

        /// <summary>
        /// This constructor leaves all three strings null until Deserialize runs.
        /// </summary>
        public Currency()
        {
        }

        public Currency(String code, String symbol, String name)
        {
            this.code = code;
            this.symbol = symbol;
            this.name = name;
        }

        #endregion

        #region serialization

        public void Serialize(ISerializer serializer, int flags)
        {
            // Fields are written as code, symbol, name, the same order Deserialize reads, so the
            // two must change together.
            serializer.WriteString(this.code);
            serializer.WriteString(this.symbol);
            serializer.WriteString(this.name);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.code = deserializer.ReadString();
            this.symbol = deserializer.ReadString();
            this.name = deserializer.ReadString();
        }
        #endregion

    }
}
