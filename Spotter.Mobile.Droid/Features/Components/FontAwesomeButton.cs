/*
 * Button that draws its text in the FontAwesome typeface from FontProvider, falling back to the
 * default typeface when that is null.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Spotter.Mobile.Droid.PlatformServices;

namespace Spotter.Mobile.Droid.Features.Components
{
	public class FontAwesomeButton : Button
	{
		/// <summary>
		/// This constructor is used when the button is inflated from a layout.
		/// </summary>
		public FontAwesomeButton(Context context, IAttributeSet attrs) :
			base(context, attrs)
		{
			this.SetTypeface(FontProvider.FontAwesome ?? Typeface.Default, TypefaceStyle.Normal);
		}

		public FontAwesomeButton(Context context) :
			base(context)
		{
			this.SetTypeface(FontProvider.FontAwesome ?? Typeface.Default, TypefaceStyle.Normal);
		}
	}
}
