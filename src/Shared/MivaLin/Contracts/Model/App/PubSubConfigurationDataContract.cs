namespace Shared.MivaLin.Contracts.Model.App
{
    /// <summary>
    /// Connection data for the pub/sub service, read from the
    /// configuration answer.
    /// </summary>
    public class PubSubConfigurationDataContract
    {
        public string pubsubUrl { get; set; }

        public int pubsubPort { get; set; }

        public string pubsubUsername { get; set; }

        public string pubsubPassword { get; set; }

    }
}
