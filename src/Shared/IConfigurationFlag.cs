/*
 * Configuration contract: server addresses for several environments, supported languages and
 * currencies, currency symbol overrides and a country currency code, an images bucket, boolean
 * feature switches and a EULA URL that depends on the language.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
	public interface IConfigurationFlag
	{
		String ServerIp();
		String UAT_IP();
		String QA_IP();
		String Dev_Ip();
		Language[] LanguagesShort();
		Currency[] CultureInfoList();
		bool supportsMultipleCurrencies();
		Dictionary<string, string> CurrencySymbolOverrides();
		String CountryCurrencyCode();
		String ImagesBucket();
		bool HasBags();
		bool shouldResizeDecimals();
		bool shouldShowErrorCode();
		bool shouldShowCustomerCardBarcode();
		bool showDepartmentRowPrefix();
		String getEulaUrl(string language);
	}
}
