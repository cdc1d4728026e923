/*
 * Two-value result status: Success or Failed.
 */
namespace com.mivalin.devices.scale.api
{
    public enum RemoteDeviceDataStatus
    {
        Success,
        Failed
    }
}
