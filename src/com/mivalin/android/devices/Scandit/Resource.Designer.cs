#pragma warning disable 1591

namespace com.mivalin.android.devices.Scandit
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		
		public partial class Styleable
		{
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
