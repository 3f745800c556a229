/*
 * Shows AlertFragment dialogs through the current activity's ShowModal, building them on its UI
 * thread so callers may be on any thread; only ShowConfirm turns the pressed button's text back
 * into an action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.Configuration;
using Spotter.Mobile.Core.PlatformServices;
using Spotter.Mobile.Droid.Extensions;
using Spotter.Mobile.Droid.Features;

namespace Spotter.Mobile.Droid.PlatformServices
{
	public class AlertView : IAlertView, IConfirmableAlertView
	{
		public void Show(string title, string message, string cancelTitle = "OK", params string[] otherButtons)
		{
			AppState.CurrentActivity.RunOnUiThread(() =>
			{
				var alertFragment = new AlertFragment(message, title, cancelTitle, otherButtons);

				AppState.CurrentActivity.ShowModal(alertFragment);
			});

		}

		public void ShowError(string message, string cancelTitle = "OK")
		{
			AppState.CurrentActivity.RunOnUiThread(() =>
			{
				// Uses a fixed Oops title and no extra buttons.
				var alertFragment = new AlertFragment(message, "Oops", cancelTitle);

				AppState.CurrentActivity.ShowModal(alertFragment);

			});
		}

		public void ShowConfirm(string message, Dictionary<string, Action> actions = null, string title = "Are You Sure?",
		   string cancelTitle = "No", Action cancelAction = null)
		{
			AppState.CurrentActivity.RunOnUiThread(() =>
			{
				var alertFragment = new AlertFragment(message, title, cancelTitle,
				  actions != null ? actions.Select(x => x.Key).ToArray() : new string[] { });

				alertFragment.Clicked += (sender, e) =>
				{
					// Matching is by label: with cancelTitle No and keys Yes and Maybe, Yes runs
					// actions["Yes"], while No, or any click when actions is null, runs
					// cancelAction if set. A key equal to cancelTitle counts as cancel.
					if (e != cancelTitle && actions != null)
					{
						actions[e]();
					}
					else if (cancelAction != null)
					{
						cancelAction();
					}
				};

				AppState.CurrentActivity.ShowModal(alertFragment);
			});
		}

	}
}
