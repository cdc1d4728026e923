#pragma warning disable 1591

namespace com.mivalin.android.welvitec
{
	// Resource numbers of the sampling options screen, in the app's one id space (above the
	// numbers the other layouts use).
	public partial class Resource
	{
		public partial class Id
		{
			public const int samplingOptionsTitle = 2131232000;
			public const int samplingOptionManualButton = 2131232001;
			public const int samplingOptionScaleButton = 2131232002;
		}

		public partial class Layout
		{
			public const int view_sampling_options = 2131427800;
		}
	}
}
#pragma warning restore 1591
