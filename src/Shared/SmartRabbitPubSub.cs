/*
 * Wraps a RabbitMQ connection that consumes one queue and dispatches each message by type. connect
 * builds a factory, opens the connection and a channel, declares the queue and starts an
 * auto-acknowledging consumer. Each delivery is decoded as a JSON SmartPubSuMessage, and its inner
 * body goes to a new handler chosen by message type: OrderPushed and OverrideValidation share one
 * handler, OrderPaid has its own, and any other type is dropped. disconnect closes the channel
 * before the connection.
 */
using Newtonsoft.Json;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System.Text;

namespace Shared
{
    public class SmartRabbitPubSub
    {
        IModel channel;
        IConnection connection;

        public void connect(PubSubParameters pubSubParameters)
        {
            ConnectionFactory factory = this.createFactory(pubSubParameters);
            this.channel = createChannel(pubSubParameters.queue, factory);
            EventingBasicConsumer consumer = this.createConsumer(this.channel);
            // autoAck is true, so the broker counts each message as acknowledged on delivery and
            // does not redeliver it if handling fails.
            channel.BasicConsume(pubSubParameters.queue, true, consumer);
        }

        public void disconnect()
        {
            channel?.Close();
            // Closes the channel before its connection. The fields are not cleared, since
            // PubSubConnector discards this instance.
            connection?.Close();
        }

        private void messageReceived(object sender, BasicDeliverEventArgs e)
        {
            byte[] body = e.Body.ToArray();
            // In the JSON envelope, Json.NET reads messageBody as a base64 string into bytes; the
            // chosen handler then decodes those bytes as JSON again.
            SmartPubSuMessage smartMessage = JsonConvert.DeserializeObject<SmartPubSuMessage>(Encoding.UTF8.GetString(body));
            this.handleMessage(smartMessage);
        }

        private void handleMessage(SmartPubSuMessage smartMessage)
        {
            // A new handler is created for each message, so no request state carries over from one
            // message to the next.
            PubSubHandler handler = null;
            switch (smartMessage.messageType) {
                case PubSubMessageType.OrderPushed:
                case PubSubMessageType.OverrideValidation:
                    handler = new OrderPushedPubSubHandler();
                    break;
                case PubSubMessageType.OrderPaid:
                    handler = new OrderPaidPubSubHandler();
                    break;
            }

            // handler is still null for unlisted message types, and the message is then ignored.
            handler?.handle(smartMessage.messageBody);
        }

        private ConnectionFactory createFactory(PubSubParameters pubSubParameters)
        {
            return new ConnectionFactory()
            {
                HostName = pubSubParameters.hostName,
                Port = pubSubParameters.port,
                UserName = pubSubParameters.userName,
                Password = pubSubParameters.password,
                VirtualHost = "/"
            };
        }

        private IModel createChannel(string queueName, ConnectionFactory factory)
        {
            // Kept in a field so disconnect can close it; the channel is returned to connect.
            connection = factory.CreateConnection();
            IModel currentChannel = connection.CreateModel();
            // Declares the queue as non-durable, exclusive to this connection and auto-deleted, so
            // it disappears when the connection closes.
            currentChannel.QueueDeclare(queueName, false, true, true);
            return currentChannel;
        }

        private EventingBasicConsumer createConsumer(IModel channel)
        {
            EventingBasicConsumer consumer = new EventingBasicConsumer(channel);
            // Routes every delivery on this channel to messageReceived.
            consumer.Received += this.messageReceived;
            return consumer;
        }
    }
}
