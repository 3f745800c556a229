/*
 * Dialog that edits a name and passes it to a caller-supplied save callback. The caller provides
 * the current name, the hint and the callback through Initialize; this class only checks for an
 * empty name.
 */
using System;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.PlatformServices;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Dialog to rename a category or the inspection; Initialize must be called before it is shown.
    /// An empty name is refused; otherwise the new name is handed to the caller's save.
    /// </summary>
    public class EditNameFragment : BaseDialogFragment
    {
        private string name;
        private string hint;
        private Action<string> save;
        private EditText txtName;

        private readonly IAlertView alertView;

        public EditNameFragment()
        {
            // Resolved at construction, so App.Configure must have run first.
            alertView = App.Resolve<IAlertView>();
        }

        public void Initialize(string name, string hint, Action<string> save)
        {
            this.name = name;
            this.hint = hint;
            this.save = save;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_edit_name);

            txtName = view.FindViewById<EditText>(Resource.Id.txtName);

            base.OnCreateView(inflater, container, savedInstanceState);

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.btnSave).Click += SaveClicked;

            txtName.Hint = hint;
            txtName.Text = name;
            txtName.RequestFocus();
            // Places the caret after the existing name, so typing appends rather than replaces.
            txtName.SetSelection(txtName.Text.Length);

            return view;
        }

        private void SaveClicked(object sender, EventArgs e)
        {
            // Not trimmed: "   " passes this check and is saved with its spaces.
            if (string.IsNullOrEmpty(txtName.Text))
            {
                alertView.ShowError("Name cannot be empty! Please specify a name and try again.", "OK");
                return;
            }

            // The text is passed to the callback untrimmed; Dismiss follows it, so an exception
            // from save leaves the dialog open.
            save(txtName.Text);
            Dismiss();
        }
    }
}
