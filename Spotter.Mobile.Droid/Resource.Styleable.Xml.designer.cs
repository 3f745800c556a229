#pragma warning disable 1591

namespace Spotter.Mobile.Droid {
	
	
	/// <summary>
	///  Resource class
	/// </summary>
	public partial class Resource {
		
		public partial class Styleable {
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
		
		public class Xml {
			
			// aapt resource value: 0x7f0e0000
			public const int file_paths = 2131623936;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
