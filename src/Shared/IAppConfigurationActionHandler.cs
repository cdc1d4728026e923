/*
 * Deprecated action handler for app configuration; its Obsolete attribute names the replacement
 * interface.
 */
using System;

namespace Shared
{
    [Obsolete("[3.16.0] IAppConfigurationActionHandler is deprecated, please use IMobileConfigurationActionHandler instead.")]
    public interface IAppConfigurationActionHandler : IActionHandlerBase
    {
        void initialize();
    }
}
