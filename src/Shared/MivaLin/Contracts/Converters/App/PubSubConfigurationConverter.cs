/*
 * Builds a PubSubConfiguration from the contract's URL, port, username and password, in that
 * order; a null contract gives null.
 */
using Shared.MivaLin.Contracts.Model.App;

namespace Shared.MivaLin.Contracts.Converters.App
{
    public class PubSubConfigurationConverter
    {
        public PubSubConfiguration convert(PubSubConfigurationDataContract contract)
        {

            if (contract == null)
            {
                return null;
            }

            return new PubSubConfiguration(contract.pubsubUrl, contract.pubsubPort, contract.pubsubUsername, contract.pubsubPassword);
        }
    }
}
