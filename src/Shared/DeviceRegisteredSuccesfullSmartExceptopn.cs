/*
 * Info-level SmartException that carries the device-registered-successfully code.
 */
namespace Shared
{
    public class DeviceRegisteredSuccesfullSmartExceptopn : SmartException
    {
        public DeviceRegisteredSuccesfullSmartExceptopn() : base(DeviceRegisteredSuccesfullExceptopnCode, ExceptionLevel.Info) { }
    }
}
