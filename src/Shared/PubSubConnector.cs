/*
 * Singleton that owns at most one RabbitMQ subscription, built from the pub-sub section of the app
 * configuration. connect keeps an existing connection when the configured host is unchanged;
 * otherwise it disconnects and reconnects. It returns without connecting when host, user name or
 * password is empty or the port is 0. The broker connection is opened on a background task, and
 * disconnect closes it and clears the reference so a later connect starts over.
 */
using System.Threading.Tasks;

namespace Shared
{
    public class PubSubConnector
    {
        IApplicationLifecycleManager applicationLifecycleManager;
        private static PubSubConnector _instance;

        SmartRabbitPubSub rabbitPubSub;
        string hostName;

        private PubSubConnector()
        {
            this.applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
        }

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static PubSubConnector Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PubSubConnector();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Becomes true only once the background task in connect has assigned rabbitPubSub, not
        /// when connect returns.
        /// </summary>
        private bool isConnected
        {
            get
            {
                return rabbitPubSub != null;
            }
        }

        public void connect(string queueName)
        {
            SmartAppConfiguration appConfiguration = this.applicationLifecycleManager.GetAppConfiguration();
            string appHostName = appConfiguration.pubSubConfiguration.host;

            // Compares only the host. A change in queue name, port or credentials alone keeps the
            // existing connection.
            if (isConnected)
            {
                if (hostName == appHostName)
                {
                    return;
                }
                else
                {
                    this.disconnect();
                }
            }

            // hostName is stored before the settings are checked, so it changes even when the
            // connection is then skipped.
            this.hostName = appHostName;
            int port = appConfiguration.pubSubConfiguration.port;
            string userName = appConfiguration.pubSubConfiguration.userName;
            string password = appConfiguration.pubSubConfiguration.password;

            // Any missing setting means no connection is attempted and no error is raised.
            if (string.IsNullOrEmpty(hostName) 
                || string.IsNullOrEmpty(userName) 
                || string.IsNullOrEmpty(password)
                || port == 0)
            {
                return;
            }
            
            var pubSubParameters = new PubSubParameters(queueName, userName, password, hostName, port);
            // Runs off the calling thread, so connect returns without waiting for the broker.
            Task.Run(() =>
            {
                rabbitPubSub = new SmartRabbitPubSub();
                rabbitPubSub.connect(pubSubParameters);
            });
        }

        public void disconnect()
        {
            // With no connection this touches nothing. Clearing the field makes the next connect
            // build a fresh subscription.
            rabbitPubSub?.disconnect();
            rabbitPubSub = null;
        }
    } 
}
