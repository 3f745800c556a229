/*
 * Base for dialog fragments that resolves the messenger, offers GetView to inflate a titleless
 * layout on a fixed dialog background, and brackets the fragment's life with Configure at view
 * creation and Deconfigure on stop.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Droid.Configuration;

namespace Spotter.Mobile.Droid.Features
{
	public class BaseDialogFragment : DialogFragment
	{
		protected IMessenger Messenger { get; set; }

		public BaseDialogFragment()
		{
			Messenger = App.Resolve<IMessenger>();
		}

		protected View GetView(ViewGroup container, int viewId)
		{
			// RequestFeature only takes effect before the dialog's content is set, which is why
			// GetView is called from OnCreateView.
			this.Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

			this.Dialog.Window.SetBackgroundDrawable(AppState.CurrentActivity.Resources.GetDrawable(Resource.Drawable.dialog_full_holo_light));

			var inflater = (LayoutInflater)AppState.Application.GetSystemService("layout_inflater");

			return inflater.Inflate(viewId, container, false);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			this.Configure();

			return base.OnCreateView(inflater, container, savedInstanceState);
		}

		public override void OnStop()
		{
			this.Deconfigure();

			base.OnStop();
		}

		protected virtual void Configure()
		{
		}

		protected virtual void Deconfigure()
		{
		}
	}
}
