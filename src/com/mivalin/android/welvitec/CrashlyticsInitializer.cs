using System;
using Android.App;
using com.mivalin.android.core;
using com.mivalin.android.core.Interfaces;
using Shared;

namespace com.mivalin.android.welvitec
{
	/// <summary>
	/// Starts crash reporting once per process: unhandled exceptions are logged with the activity
	/// that started it.
	/// </summary>
	public class CrashlyticsInitializer : ICrashlyticsInitializer
	{
		private bool initialized;

		public void initialize(Activity activity)
		{
			if (initialized)
				return;
			initialized = true;
			var origin = activity?.GetType().Name;
			AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
				SmartLogger.log("Crashlytics", origin + ": " + e.ExceptionObject);
		}
	}
}
