using Android.App;
using Android.Content;
using Android.Widget;

namespace Spotter.Mobile.Droid.Features.Components
{
	/// <summary>
	/// Image view whose height is capped at the given pixel value at construction.
	/// </summary>
	public class MaxHeightImageView : ImageView
	{
		public MaxHeightImageView(Context context, int height)
			: base(context)
		{
			// Android applies the maximum height only to a view that adjusts its bounds.
			this.SetAdjustViewBounds(true);
			this.SetMaxHeight(height);
		}
	}
}
