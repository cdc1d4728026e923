/*
 * Obsolete in favour of IMobileConfigurationConverter; Convert folds a list of AppConfigContract
 * into one SmartAppConfiguration, while the replacement takes a single
 * MobileConfigurationResponse.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Responses;

using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    [Obsolete("[3.16.0] IAppConfigurationConverter is deprecated, please use IMobileConfigurationConverter instead")]
    public interface IAppConfigurationConverter
    {
        SmartAppConfiguration Convert(List<Shared.MivaLin.Contracts.Model.AppConfigContract> appConfigContracts);
    }
}
