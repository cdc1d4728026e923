/*
 * Web browser delegate contract extended with Initialize, which takes a URL and a callback for
 * when loading finishes, and with a query for whether long click is enabled.
 */
using System;
using Android.Runtime;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;
using System.Timers;
using Android.Content;
using com.mivalin.devices;

namespace Shared {
	public interface IEulaWebBrowserDelegate : IWebBrowserDelegate {
		void Initialize(String url, Action onLoadingFinished);
		bool enableLongClick();
	}
}
