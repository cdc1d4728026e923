/*
 * Four power states used by remote device managers and their listeners: Off, On, Reseting and
 * Failed.
 */
namespace com.mivalin.devices.scale.api
{
    public enum DevicePowerState
    {
        Off,On,Reseting,Failed
    }
}
