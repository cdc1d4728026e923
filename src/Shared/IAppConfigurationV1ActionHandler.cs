/*
 * Deprecated first-version configuration handler, superseded by IAppConfigurationActionHandler
 * according to its Obsolete attribute.
 */
using System;

namespace Shared
{
    [Obsolete("[3.11.0] AppConfigurationV1 is deprecated, please use IAppConfigurationActionHandler instead.")]
    public interface IAppConfigurationV1ActionHandler : IActionHandlerBase
    {
        void initialize();
    }
}
