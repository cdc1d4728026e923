/*
 * JSON envelope of a pub-sub message: a type, the raw body bytes and an id.
 */
using Newtonsoft.Json;

namespace Shared
{
    public class SmartPubSuMessage
    {
        public PubSubMessageType messageType { get; set; }
        public byte[] messageBody { get; set; }
        public string messageId { get; set; }   
    }
}
