/*
 * Sets a text view's text to the icon string resource chosen by one of five keys, read from the
 * current activity's resources.
 */
using Android.Widget;
using Torvevik.Core.Mobile.Droid.Configuration;

namespace Spotter.Mobile.Droid.Features.Components
{
	public static class TextViewExtensions
	{
		public static void SetIcon(this TextView view, string icon)
		{
			var iconId = 0;

			// Any other key leaves iconId at 0, and GetString is still called with it.
			switch (icon)
			{
				case "icon_down":
					iconId = Resource.String.icon_down;
					break;
				case "icon_check":
					iconId = Resource.String.icon_check;
					break;
				case "icon_list_alt":
					iconId = Resource.String.icon_list_alt;
					break;
				case "icon_edit":
					iconId = Resource.String.icon_edit;
					break;
				case "icon_search":
					iconId = Resource.String.icon_search;
					break;
			}

			view.Text =
				AppState.CurrentActivity.Resources.GetString(iconId);
		}
	}
}
