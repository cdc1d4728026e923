/*
 * Every property has both a getter and a setter, so the device id, battery values, charging flag,
 * IP address, cradle id and Location can all be overwritten by any holder.
 */
namespace Shared.MivaLin.Interfaces
{
    public interface IDeviceManager
    {
        string deviceId { get; set; }
        int batteryPercent { get; set; }
        int batteryHealth { get; set; }
        bool isCharging { get; set; }
        string ipAddress { get; set; }
        string cradleId { get; set; }

        Location location { get; set; }


    }
}
