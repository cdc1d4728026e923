/*
 * Supplies Android device properties; the device type it reports is the unknown-client value
 * unless a subclass overrides it.
 */
using System;
using Android.Content;
using Android.Telephony;
using Java.Lang;
using Java.Util;
using Shared;
using Log = Android.Util.Log;
using Random = System.Random;
using Android.Provider;

namespace com.mivalin.android.core
{
    public class AndroidDeviceProperties : IMobileDeviceProperties
    {
        public virtual DeviceType getDeviceType() => DeviceType.ClientUnknown;
    }
}
