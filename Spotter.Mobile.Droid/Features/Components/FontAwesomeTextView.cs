/*
 * Text view that draws its text in the FontAwesome typeface from FontProvider, falling back to the
 * default typeface when that is null.
 */
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Spotter.Mobile.Droid.PlatformServices;

namespace Spotter.Mobile.Droid.Features.Components
{
	public class FontAwesomeTextView : TextView 
	{
		/// <summary>
		/// This constructor is used when the view is inflated from a layout.
		/// </summary>
		public FontAwesomeTextView(Context context, IAttributeSet attrs) :
			base(context, attrs) 
		{
			this.SetTypeface(FontProvider.FontAwesome ?? Typeface.Default, TypefaceStyle.Normal);
		}

		public FontAwesomeTextView(Context context) :
			base(context) 
		{
			this.SetTypeface(FontProvider.FontAwesome ?? Typeface.Default, TypefaceStyle.Normal);
		}
	}
}
