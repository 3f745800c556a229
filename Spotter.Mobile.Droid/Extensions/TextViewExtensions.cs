/*
 * Sets a TextView's selected state and colors its text red when selected, blue otherwise, using
 * the current activity's resources, which must not be null.
 */
using Android.Widget;
using Torvevik.Core.Mobile.Droid.Configuration;
using Spotter.Mobile.Droid.Resources;

namespace Spotter.Mobile.Droid.Extensions
{
    public static class TextViewExtensions
    {
        public static void SetSelected(this TextView view, bool isSelected)
        {
            view.Selected = isSelected;
            view.SetTextColor(AppState.CurrentActivity.Resources.GetColor(isSelected ? Resource.Color.selected_red : Resource.Color.unselected_blue));
        }
    }
}
