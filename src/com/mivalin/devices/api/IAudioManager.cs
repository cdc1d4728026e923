/*
 * Audio contract for volume profiles and a sound alarm, with OnFinish and isPlayingSound exposed
 * as settable properties.
 */
using System;

namespace com.mivalin.devices.api
{
    public interface IAudioManager
    {
        EventHandler OnFinish { get; set; }
        bool isPlayingSound { get; set; }
        void MinVolume();
        void MaxVolume();
        String getMinVolumeProfile();
        String getMaxVolumeProfile();
        /// <summary>
        /// When omitted, duration defaults to -1 and volume to 50.
        /// </summary>
        void StartSoundAlarm(int duration = -1, int volume = 50);
        void StopSoundAlarm();
    }
}
