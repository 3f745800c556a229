/*
 * Shows a date picker dialog whose handler, range and starting date are stored by Initialize and
 * applied in OnCreateView, which also wires the two buttons.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Spotter.Mobile.Droid.Features.Components
{
	/// <summary>
	/// Date dialog: Done passes the picked date to the handler, Clear passes null; Initialize must
	/// be called before the view is created, else Done and Clear only close it.
	/// </summary>
	public class DatePickerPopupDialog : BaseDialogFragment
	{
		private Action<DateTime?> doneHandler;

		private DateTime? defaultDate;

		private DateTime? minDate;

		private DateTime? maxDate;

		private DatePicker picker;

		private Button buttonClear;

		private Button buttonDone;

		public void Initialize(Action<DateTime?> doneHandler, DateTime? defaultDate, DateTime? minDate = null, DateTime? maxDate = null)
		{
			this.doneHandler = doneHandler;

			this.defaultDate = defaultDate;

			this.minDate = minDate;

			this.maxDate = maxDate;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			this.Dialog.SetTitle("SELECT DATE");

			var view = this.GetView(container, Resource.Layout.PopupDate);

			this.picker = view.FindViewById<DatePicker>(Resource.Id.Picker);

			this.buttonClear = view.FindViewById<Button>(Resource.Id.ButtonClear);

			this.buttonDone = view.FindViewById<Button>(Resource.Id.ButtonDone);

			// Called for its Configure hook; the view it returns is ignored.
			base.OnCreateView(inflater, container, savedInstanceState);

			// The picker's limits are milliseconds since this base time, so a date one day after
			// it gives 86,400,000; the DateTime's Kind is not considered.
			var baseTime = new DateTime(1970, 1, 1);

			if (this.maxDate != null)
			{
				this.picker.MaxDate = (long)(this.maxDate.GetValueOrDefault() - baseTime).TotalMilliseconds;
			}

			if (this.minDate != null)
			{
				this.picker.MinDate = (long)(this.minDate.GetValueOrDefault() - baseTime).TotalMilliseconds;
			}

			// Without a default the picker keeps its own starting date.
			if (this.defaultDate != null)
			{
				this.picker.DateTime = this.defaultDate.GetValueOrDefault();
			}

			this.buttonClear.Click += HandleClearClicked;

			this.buttonDone.Click += HandleDoneClicked;

			return view;
		}

		private void HandleClearClicked(object sender, EventArgs e)
		{
			// The handler runs before Dismiss, while the dialog is still showing.
			this.doneHandler?.Invoke(null);

			this.Dismiss();
		}

		private void HandleDoneClicked(object sender, EventArgs e)
		{
			// Passes the picker's current date, which starts at the default if one was given.
			this.doneHandler?.Invoke(this.picker.DateTime);

			this.Dismiss();
		}
	}
}
