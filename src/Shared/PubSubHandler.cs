/*
 * Abstract entry point that receives the raw body bytes of a pub-sub message.
 */
namespace Shared
{
    public abstract class PubSubHandler
    {
        public abstract void handle(byte[] data);
    }
}
