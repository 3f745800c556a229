/*
 * Builds a modal alert with a title, a message, a cancel button and one extra button per label,
 * and reports the pressed button by its text through Clicked. Every button shares
 * HandleButtonClick, which closes the dialog and then raises Clicked shortly after on the current
 * activity's UI thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Droid.Configuration;

namespace Spotter.Mobile.Droid.Features
{
	public class AlertFragment : BaseDialogFragment
	{
		private readonly string message;

		private readonly string title;

		private readonly string cancelTitle;

		private readonly string[] otherButtons;

		public EventHandler<string> Clicked;

		/// <summary>
		/// With no arguments the dialog has no title or message, an OK cancel button and an empty
		/// extra-button array, so the loop in OnCreateView adds nothing.
		/// </summary>
		public AlertFragment() : this(null, null)
		{
		}

		public AlertFragment(string message, string title, string cancelTitle = "OK", params string[] otherButtons)
		{
			this.message = message;

			this.title = title;

			this.cancelTitle = cancelTitle;

			this.otherButtons = otherButtons;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = this.GetView(container, Resource.Layout.AlertView);

			var titleView = view.FindViewById<TextView>(Resource.Id.TitleLabel);

			var cancelButtonView = view.FindViewById<Button>(Resource.Id.CancelButton);

			var messageView = view.FindViewById<TextView>(Resource.Id.MessageLabel);

			var buttonPanel = view.FindViewById<LinearLayout>(Resource.Id.ButtonPanel);

			// Called for the Configure hook it runs; the view it returns is ignored in favour of
			// the one inflated above.
			base.OnCreateView(inflater, container, savedInstanceState);

			titleView.Text = this.title;

			messageView.Text = this.message;

			cancelButtonView.Text = this.cancelTitle;

			cancelButtonView.Click += this.HandleButtonClick;

			var osInflater = (LayoutInflater)AppState.Application.GetSystemService("layout_inflater");

			for (var i = 0; i < otherButtons.Length; i++)
			{
				var button = (Button)osInflater.Inflate(Resource.Layout.ModalButton, null);

				// Weight 1 makes the extra buttons split the panel's width evenly, for example a
				// third each for three buttons, less the 5-pixel side margins.
				var buttonLayout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1.0f)
				{
					LeftMargin = 5,
					RightMargin = 5
				};

				button.LayoutParameters = buttonLayout;

				button.Text = this.otherButtons[i];

				button.Click += this.HandleButtonClick;

				button.SetBackgroundDrawable(this.GetDrawable(Resource.Drawable.button));

				buttonPanel.AddView(button);
			}

			return view;
		}

		private Drawable GetDrawable(int id)
		{
			return AppState.CurrentActivity.Resources.GetDrawable(id);
		}

		private void HandleButtonClick(object sender, EventArgs e)
		{
			var button = (Button)sender;

			this.Dismiss();

			// The sender is read before Dismiss, and the 250 ms wait on a worker task lets the
			// dialog close before Clicked runs back on the UI thread.
			Task.Factory.StartNew(() =>
			{
				Thread.Sleep(250);

				AppState.CurrentActivity.RunOnUiThread(() =>
				{
					if (this.Clicked != null)
					{
						this.Clicked(this, button.Text);
					}
				});
			});
		}
	}
}
