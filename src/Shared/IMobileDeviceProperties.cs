/*
 * Reports the device type of the mobile device.
 */
namespace Shared
{
    public interface IMobileDeviceProperties
    {
        DeviceType getDeviceType();
    }
}
