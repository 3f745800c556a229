/*
 * Base fragment offering GetView, which inflates a layout with the application's inflater without
 * attaching it to the container.
 */
using Android.App;
using Android.Views;
using Torvevik.Core.Mobile.Droid.Configuration;

namespace Spotter.Mobile.Droid.Features
{
  public class BaseFragment : Fragment
  {
    protected View GetView(ViewGroup container, int viewId)
    {
      var inflater = (LayoutInflater)AppState.Application.GetSystemService("layout_inflater");

      return inflater.Inflate(viewId, container, false);
    }
  }
}
