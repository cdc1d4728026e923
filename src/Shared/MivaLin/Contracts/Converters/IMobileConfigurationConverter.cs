/*
 * Convert builds one SmartAppConfiguration from a MobileConfigurationResponse, replacing the
 * obsolete list-based IAppConfigurationConverter.
 */
using Shared.MivaLin.Contracts.Responses;

namespace Shared.MivaLin.Contracts.Converters
{
    public interface IMobileConfigurationConverter
    {
        SmartAppConfiguration Convert(MobileConfigurationResponse mobileConfigurationContract);
    }
}
