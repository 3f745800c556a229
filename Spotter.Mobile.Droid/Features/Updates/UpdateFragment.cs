using Android.Content;
using Android.Views;
using Android.Widget;
using Spotter.Mobile.Core.Features.Updates;

namespace Spotter.Mobile.Droid.Features.Updates
{
    /// <summary>
    /// The running and the available version with the release notes, and Update, which opens the
    /// app's store listing. A forced update offers no way past it: no Later, and back leaves it open.
    /// Initialize must be called before it is shown.
    /// </summary>
    public class UpdateFragment : BaseDialogFragment
    {
        private string currentVersion;
        private UpdateStatus status;

        public void Initialize(string currentVersion, UpdateStatus status)
        {
            this.currentVersion = currentVersion;
            this.status = status;
            Cancelable = !status.ForceUpdate;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_update);

            view.FindViewById<TextView>(Resource.Id.lblVersions).Text = $"Version {status.Update.Version} is available; this device runs {currentVersion}.";
            view.FindViewById<TextView>(Resource.Id.lblText).Text = status.Update.ReleaseNotes;
            var btnLater = view.FindViewById<Button>(Resource.Id.btnLater);
            btnLater.Visibility = status.ForceUpdate ? ViewStates.Gone : ViewStates.Visible;
            btnLater.Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.btnUpdate).Click += (s, e) =>
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + Android.App.Application.Context.PackageName)));

            base.OnCreateView(inflater, container, savedInstanceState);
            return view;
        }
    }
}
