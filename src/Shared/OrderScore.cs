/*
 * A score that may be absent, paired with the localization key for its title.
 */
namespace Shared
{
    public class OrderScore
    {
        public int? score { get; set; }
        public string orderScoreTitleKey { get; set; }
    }
}
