/*
 * Builds a HandHeldDeviceConfiguration by copying the contract's single flag; a null contract
 * yields null.
 */
namespace Shared
{
    public class HandHeldDeviceConfigurationConverter
    {
        public HandHeldDeviceConfiguration Convert(HandHeldDeviceConfigurationContract hhdConfigContract)
        {
            if (hhdConfigContract != null)
            {
                return new HandHeldDeviceConfiguration(hhdConfigContract.allowAutomaticUpdates);
            }
            return null;
        }
    }
}
