/*
 * Base activity that resolves the mediator, key-value storage and alert view from App's container
 * and gives subclasses helpers: forwarding commands and queries to the mediator, showing dialogs
 * and fragments, applying tenant colours and deleting a local inspection with its media. Resume
 * calls Configure and pause calls Deconfigure, so subclasses can set up and release listeners in
 * matching pairs. Permission results reach the permissions plugin before the base activity handles
 * them.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Mediator;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.PlatformComponents;
using Plugin.Permissions;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Mediator;
using Spotter.Mobile.Core.PlatformServices;
using Spotter.Mobile.Droid.Extensions;

namespace Spotter.Mobile.Droid.Features
{
	[Activity]
	public class BaseActivity : CoreActivity
	{
	  public BaseActivity()
	  {
	    this.Mediator = App.Resolve<IAsyncMediator>();

	    this.StorageService = App.Resolve<IKeyValueStorageService>();

	    this.AlertView = App.Resolve<IConfirmableAlertView>();
	  }

	  protected IAsyncMediator Mediator { get; set; }

		protected IApiService ApiService { get; set; }

	  protected IKeyValueStorageService StorageService { get; set; }

		protected IConfirmableAlertView AlertView { get; set; }

		public CommandResultBase Execute(ICommand command)
		{
			return this.Mediator.Execute(command);
		}

		public CommandResultBase<TResult> Execute<TResult>(ICommand<TResult> command)
		{
			return this.Mediator.Execute(command);
		}

		public TResult Request<TResult>(IQuery<TResult> query)
		{
			return this.Mediator.Request(query);
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Runs on every resume, not once, so anything Configure attaches must be undone in
			// Deconfigure or it is attached again each time the activity returns.
			this.Configure();
		}

		protected override void OnPause()
		{
			base.OnPause();

			this.Deconfigure();
		}

		protected virtual void Configure()
		{
		}

		protected virtual void Deconfigure()
		{
		}

		protected void ShowModal(DialogFragment dialog)
		{
			// A fresh tag is used for each dialog; the back stack entry lets Back close the
			// dialog, and Show commits the transaction itself.
			var dialogTag = Guid.NewGuid().ToString();

			var dialogTransaction = this.FragmentManager.BeginTransaction();

			var prev = this.FragmentManager.FindFragmentByTag(dialogTag);

			if (prev != null)
			{
				dialogTransaction.Remove(prev);
			}

			dialogTransaction.AddToBackStack(null);

			dialog.Show(dialogTransaction, dialogTag);
		}

		/// <summary>
		/// Gives a header (header_background), a main button (button_secondary) and a button that
		/// waits to be enabled (button_disablable) the tenant's colours stored from the device
		/// configuration; without stored colours the drawables keep the app's own.
		/// </summary>
		protected void ApplyTenantColors(View header, View button = null, View disablableButton = null)
		{
			// Both colours must be stored; if either is missing nothing changes, not even the
			// views that only use the other one.
			if (string.IsNullOrEmpty(StorageService.GetByKey("PrimaryColorHex")) || string.IsNullOrEmpty(StorageService.GetByKey("SecondaryColorHex")))
			{
				return;
			}

			header?.Background.SetColor(Resource.Id.primary_selection_primaryColor, Resource.Id.primary_selection_primaryDarkerColor, "PrimaryColorHex");
			button?.Background.SetButtonColor(Resource.Id.secondary_selection_secondaryColor, Resource.Id.secondary_selection_secondaryDarkerColor, "SecondaryColorHex");
			disablableButton?.Background.SetDisablableButtonColor("PrimaryColorHex");
		}

		/// <summary>
		/// Removes a local inspection with the media files it still has on the device.
		/// </summary>
		protected async Task DeleteLocalInspection(Inspection inspection)
		{
			var files = App.Resolve<IFileStorageService>();
			// Only media with a stored path whose file still exists are deleted; files go before
			// the command, so if a delete throws the inspection record is kept.
			foreach (var media in inspection.AllMedia().Where(x => !string.IsNullOrEmpty(x.FilePath) && File.Exists(files.GetFullPath(x.FilePath))))
			{
				files.Delete(media.FilePath);
			}

			await this.Mediator.ExecuteAsync(new DeleteInspectionCommand(inspection));
		}

		protected void AddFragmentToContainer(Fragment fragment, int containerId)
		{
			var transaction = FragmentManager.BeginTransaction();

			// Not put on the back stack, so Back does not undo this add.
			transaction.Add(containerId, fragment);

			transaction.Commit();
		}

		public override void
			OnRequestPermissionsResult(int requestCode, string[] permissions,
				Android.Content.PM.Permission[] grantResults)
		{
			// Lets permission requests made through the plugin receive the user's answer.
			PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}
	}
}
