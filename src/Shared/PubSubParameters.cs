/*
 * Fixed bundle of queue name, credentials, host and port. PubSubConnector builds it from the app
 * configuration, and SmartRabbitPubSub uses it to open the broker connection.
 */
namespace Shared
{
    public class PubSubParameters
    {

        public string queue { get; }
        public string userName { get; }
        public string password { get; }
        public string hostName { get; }
        public int port { get; }

        public PubSubParameters(string queue, string userName, string password, string hostName, int port)
        {
            this.queue = queue;
            this.userName = userName;
            this.password = password;
            this.hostName = hostName;
            this.port = port;
        }
    }
}
