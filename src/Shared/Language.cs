/*
 * A language record of code, name and localName, settable only by its constructors or Deserialize,
 * that round-trips through the app's serializer.
 */
using System;
using Newtonsoft.Json;

namespace Shared
{
    public class Language : ISerializable, IDeserializable<Language>
    {
        #region properties

        public String code
        {
            get;
            private set;
        }

        public String name
        {
            get;
            private set;
        }

        public String localName
        {
            get;
            private set;
        }
        #endregion

        #region contructor

        /// <summary>
        /// This constructor leaves all three strings null until Deserialize runs.
        /// </summary>
        public Language()
        {
        }

        public Language(String code, String name, String localName)
        {
            this.code = code;
            this.name = name;
            this.localName = localName;
        }

        #endregion

        #region serialization
        public void Serialize(ISerializer serializer, int flags)
        {
            // Fields are written as code, name, localName, the order Deserialize reads them, so
            // the two must change together.
            serializer.WriteString(this.code);
            serializer.WriteString(this.name);
            serializer.WriteString(this.localName);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.code = deserializer.ReadString();
            this.name = deserializer.ReadString();
            this.localName = deserializer.ReadString();
        }
        #endregion

    }
}
