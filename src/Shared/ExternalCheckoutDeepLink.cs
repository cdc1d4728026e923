/*
 * Holds a single deep link string as a settable property.
 */
namespace Shared
{
    public class ExternalCheckoutDeepLink
    {
        public string deepLink { get; set; }
    }
}
