/*
 * Holds the connection settings for a pub/sub service: host, port, user name and password. They
 * move through the shared serializer as string, int, string, string, in that order, and can only
 * be set at construction or by Deserialize.
 */
namespace Shared
{
    public class PubSubConfiguration : ISerializable, IDeserializable<PubSubConfiguration>
    {
        public string host { get; private set; }
        public int port { get; private set; }
        public string userName { get; private set; }
        public string password { get; private set; }

        public PubSubConfiguration()
        {
        }

        public PubSubConfiguration(string host, int port, string userName, string password)
        {
            this.host = host;
            this.port = port;
            this.userName = userName;
            this.password = password;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(host);
            serializer.WriteInt(port);
            serializer.WriteString(userName);
            serializer.WriteString(password);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.host = deserializer.ReadString();
            this.port = deserializer.ReadInt();
            this.userName = deserializer.ReadString();
            this.password = deserializer.ReadString();
        }

        /// <summary>
        /// Only host, port and user name appear in the text; the password is not included.
        /// </summary>
        public override string ToString()
        {
            return $"{this.GetType().Name} - host: {this.host}, port: {this.port}, userName: {this.userName}";
        }
    }
}
