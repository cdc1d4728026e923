/*
 * Extracts query parameters from a URI string with one regex.
 */
using System.Text.RegularExpressions;

namespace Shared
{
    using System.Collections.Generic;

    public static class UriUtils
    {
        /// <summary>
        /// A pair starts after ?, &amp; or |. The name is word characters and dots; the value runs
        /// to the next ?, &amp;, | or ^, and needs at least one character, so "a=" is skipped.
        /// </summary>
        static readonly Regex _regex = new Regex("[?|&]([\\w\\.]+)=([^?|^&]+)");

        public static IReadOnlyDictionary<string, string> ParseQueryString(string uri)
        {
            var match = _regex.Match(uri);
            var paramaters = new Dictionary<string, string>();

            while (match.Success)
            {
                paramaters.Add(match.Groups[1].Value, match.Groups[2].Value);
                match = match.NextMatch();
            }

            return paramaters;
        }
    }
}
