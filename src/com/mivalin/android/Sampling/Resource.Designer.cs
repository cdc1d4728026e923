#pragma warning disable 1591

namespace com.mivalin.android.Sampling {
	
	
	/// <summary>
	///  Resource (type)
	/// </summary>
	public partial class Resource : global::com.mivalin.android.welvitec.Resource {
		
		/// <summary>
		///  Styleable (type)
		/// </summary>
		public partial class Styleable {
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
