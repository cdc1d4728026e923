/*
 * Watches battery broadcasts and reports the charging state to the device manager. It also reboots
 * through the power manager when the battery drops below 6 percent without charging. IsCharging
 * reads the last sticky battery intent on demand. Register must be called before OnReceive runs,
 * and the receiver unregisters itself before the reboot.
 */
using Android.App;
using Android.Content;
using Android.OS;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Interfaces;

namespace com.mivalin.android.core
{
    public class ChargerListener: BroadcastReceiver
    {
        public bool IsCharging()
        {
            // Registering a null receiver returns the current sticky battery intent without
            // subscribing to it.
            Intent batteryStatus = getBatteryStatusIntent();

   
            int number = batteryStatus.GetIntExtra("plugged", -1);
            // A missing plugged extra means not charging.
            if (number == -1)
            {
                return false;
            }

            var plugged = (BatteryPlugged)number;
            bool isCharging = plugged == BatteryPlugged.Ac
                || plugged == BatteryPlugged.Usb
                || plugged == BatteryPlugged.Wireless;
            return isCharging;
        }

        public void Register()
        {
            IntentFilter filter = new IntentFilter(Intent.ActionBatteryChanged);
            Application.Context.RegisterReceiver(this, filter);
        }


        public override void OnReceive(Context context, Intent intent)
        {
            // Locks on AppManager.instance, so battery handling never overlaps other code that
            // holds the same lock.
            lock (AppManager.instance)
            {
                int number = intent.GetIntExtra("status", -1);
                if (number == -1)
                {
                    return;
                }

                var status = (BatteryStatus)number;
                var batteryPct = determineBatteryLevel(intent);
                if (batteryPct < 6 && status != BatteryStatus.Charging)
                {
                    // Unregisters first so that later battery broadcasts cannot start another
                    // reboot.
                    Application.Context.UnregisterReceiver(this);
                    IPowerManager powerManager = SmartResolver.GetInstance<IPowerManager>();
                    if (powerManager == null)
                        return;

                    powerManager.Reboot();
                    return;
                }

                IDeviceManager deviceManager = SmartResolver.GetInstance<IDeviceManager>();
                if (deviceManager != null)
                    deviceManager.isCharging = status == BatteryStatus.Charging || status == BatteryStatus.Full;
            }
        }

        Intent getBatteryStatusIntent()
        {
            IntentFilter filter = new IntentFilter(Intent.ActionBatteryChanged);
            return Application.Context.RegisterReceiver(null, filter);
        }

        int determineBatteryLevel(Intent intent)
        {
            var level = intent.GetIntExtra("level", -1);
            var scale = intent.GetIntExtra("scale", -1);
            // Example: level 45 with scale 50 gives 90.0, and the cast truncates it to 90.
            var batteryPct = ((float)level * 100) / (float)scale;

            return (int)batteryPct;
        }
    }
}
