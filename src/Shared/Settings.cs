/*
 * Holds one rescan-complete flag, false until set.
 */
namespace Shared
{
    public class Settings
    {
        public bool IsRescanComplete { get; set; }
    }
}
