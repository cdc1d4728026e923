/*
 * Decodes message bytes as UTF-8 JSON into a T and stores it in request. Subclasses call
 * base.handle before reading request.
 */
using System.Text;
using Newtonsoft.Json;

namespace Shared
{
    public abstract class PubSubHandlerBase<T> : PubSubHandler
    {
        public T request { get; private set; }

        public override void handle(byte[] data)
        {
            this.deserialize(data);
        }

        private void deserialize(byte[] data)
        {
            // Json.NET maps the JSON onto T's public properties. request is replaced on each call.
            T deserializedRequest = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data));
            this.request = deserializedRequest;
        }
    }
}
