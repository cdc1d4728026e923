#pragma warning disable 1591

namespace com.mivalin.android.core.sdk
{
	// Library resources: every name and number comes from the app's Resource class.
	public partial class Resource : global::com.mivalin.android.welvitec.Resource
	{
	}
}

namespace Com.Mivalin.Android.Core.Sdk
{
	public partial class Resource : global::com.mivalin.android.welvitec.Resource
	{
	}
}
#pragma warning restore 1591
