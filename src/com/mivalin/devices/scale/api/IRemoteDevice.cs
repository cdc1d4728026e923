/*
 * A remote device exposes a settable DeviceConnectionState. The states cover the connect and
 * disconnect transitions, plus a separate ConnectionFailed state.
 */
namespace com.mivalin.devices.scale.api
{
    public interface IRemoteDevice
    {
        DeviceConnectionState state { get; set; }
    }

    public enum DeviceConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting,
        ConnectionFailed
    }
}
