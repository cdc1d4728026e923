/*
 * A property bag carrying the automatic-update flag for conversion to HandHeldDeviceConfiguration.
 */
namespace Shared
{
    public class HandHeldDeviceConfigurationContract
    {

        public bool allowAutomaticUpdates { get; set; }
        public HandHeldDeviceConfigurationContract()
        {
        }
    }
}
