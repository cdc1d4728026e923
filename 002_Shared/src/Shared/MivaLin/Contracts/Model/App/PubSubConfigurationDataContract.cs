namespace Shared.MivaLin.Contracts.Model.App
{
    /// <summary>
    /// Connection data for the pub/sub service; setters are private, so values come only from
    /// deserialization.
    /// </summary>
    public class PubSubConfigurationDataContract
    {
        public string pubsubUrl { get; private set; }

        public int pubsubPort { get; private set; }

        public string pubsubUsername { get; private set; }

        public string pubsubPassword { get; private set; }

    }
}
