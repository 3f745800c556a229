using Android.Views;
using Android.Widget;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Mediator;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Dialog to rename a category of the current inspection; Initialize must be called before it
    /// is shown. An empty name is refused; otherwise the category is saved and the questionnaire
    /// told its new name.
    /// </summary>
    public class EditCategoryNameFragment : BaseDialogFragment
    {
        private Category category;
        private EditText txtName;

        private readonly IAsyncMediator mediator;
        private readonly IAlertView alertView;

        public EditCategoryNameFragment()
        {
            mediator = App.Resolve<IAsyncMediator>();
            alertView = App.Resolve<IAlertView>();
        }

        public void Initialize(Category category)
        {
            this.category = category;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_edit_category_name);

            txtName = view.FindViewById<EditText>(Resource.Id.txtName);

            base.OnCreateView(inflater, container, savedInstanceState);

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.btnSave).Click += SaveClicked;

            txtName.Text = category.Name;
            txtName.RequestFocus();
            txtName.SetSelection(txtName.Text.Length);

            return view;
        }

        private void SaveClicked(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(txtName.Text))
            {
                alertView.ShowError("Name cannot be empty! Please specify a name and try again.", "OK");
                return;
            }

            category.Name = txtName.Text;
            mediator.Execute(new SaveCategoryCommand(category));
            Messenger.Publish(new CategoryNameChangedMessage(category.Name, category.SortOrder));
            Dismiss();
        }
    }
}
