/*
 * Reads identifiers out of deep-link text by splitting its query part into key=value pairs. Parse
 * returns the orderId and userId values as longs, each 0 when absent or not a number.
 * ParseCustomerId first undoes a fixed set of percent escapes and braces, then returns the
 * memberId value, or null if it is missing.
 */
using System;
using System.Collections.Generic;

namespace Shared.MivaLin.Views
{
    public class DeepLinkUrlParser
    {
        const string orderIdKey = "orderId";
        const string appUserIdKey = "userId";
        const string customerIdKey = "memberId";

        public DeepLinkAppUser Parse(string urlContent)
        {
            long orderId = 0;
            long appUserId = 0;

            var queryParams = getUrlQueryParams(urlContent);

            if (queryParams.ContainsKey(orderIdKey))
            {
                long.TryParse(queryParams[orderIdKey], out orderId);
            }

            if (queryParams.ContainsKey(appUserIdKey))
            {
                long.TryParse(queryParams[appUserIdKey], out appUserId);
            }

            return new DeepLinkAppUser(orderId, appUserId);
        }

        public string ParseCustomerId(string urlContent)
        {
            if (urlContent == null)
            {
                return null;
            }

            var decodedUrl = decodeHtml(urlContent);
            string customerId = null;

            if (decodedUrl != null)
            {
                var queryParams = getUrlQueryParams(decodedUrl);
                if (queryParams.ContainsKey(customerIdKey))
                {
                    customerId = queryParams[customerIdKey];
                }
            }

            return customerId;
        }

        string decodeHtml(string url)
        {
            // Only the listed escapes are decoded, and braces are removed in both their literal
            // and encoded forms; any other %XX stays as it is. Decoding happens before splitting,
            // so an encoded '&' or '=' inside a value acts as a separator.
            return url.Replace("%7B", "").Replace("%7D", "").Replace("{", "").Replace("}", "")
              .Replace("%20", " ").Replace("%3A", ":").Replace("%2F", "/").Replace("%3F", "?")
              .Replace("%3D", "=").Replace("%26", "&").Replace("%2E", ".").Replace("%2D", "-")
              .Replace("%5F", "_").Replace("%28", "(").Replace("%29", ")");
        }

        private Dictionary<string, string> getUrlQueryParams(string urlString)
        {
            var parameters = new Dictionary<string, string>();

            var arguments = getArguments(urlString);
            var keyValuePairs = arguments.Split('&');
            foreach (var keyValuePair in keyValuePairs)
            {
                // Pairs without '=' are skipped, and a value that contains '=' keeps only the text
                // before that '='. A repeated key makes Dictionary.Add throw ArgumentException.
                var keyAndValue = keyValuePair.Split('=');
                if (keyAndValue.Length >= 2)
                {
                    parameters.Add(keyAndValue[0], keyAndValue[1]);
                }
            }

            return parameters;
        }

		private string getArguments(string urlString)
		{
			if (urlString.Contains("http"))
			{
				var urlParts = urlString.Split("?");
				if (urlParts.Length > 1)
				{
					return urlParts[1];
				}
			}

			return urlString;
		}
       
    }

}
