/*
 * Lets the user pick options of a multiple-choice question from a list filtered by the search box.
 * Every keystroke rebuilds the option views from message.Options. A tap toggles the option through
 * the message, then either redraws the list or closes the dialog, depending on IsMultiSelect.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using Spotter.Mobile.Droid.Features.Questions.Items;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Picks the options of a multiple-choice question from a list the search box narrows. A tap
    /// toggles the option through the question's handler; a single choice closes the picker, a
    /// multiple one stays open until Done.
    /// </summary>
    public class SearchMultipleChoiceFragment : BaseDialogFragment
    {
        private ShowSearchMultipleChoiceMessage message;
        private EditText txtSearch;
        private LinearLayout layoutOptions;

        public void Initialize(ShowSearchMultipleChoiceMessage message)
        {
            this.message = message;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = GetView(container, Resource.Layout.view_search_multiple_choice);

            txtSearch = view.FindViewById<EditText>(Resource.Id.txtSearch);
            layoutOptions = view.FindViewById<LinearLayout>(Resource.Id.layoutOptions);

            base.OnCreateView(inflater, container, savedInstanceState);

            txtSearch.TextChanged += (s, e) => LoadOptions();
            view.FindViewById<Button>(Resource.Id.btnDone).Click += (s, e) => Dismiss();
            LoadOptions();

            return view;
        }

        private void LoadOptions()
        {
            // Views are rebuilt from scratch on every call; their handlers go with the removed
            // views.
            layoutOptions.RemoveAllViews();

            var search = txtSearch.Text ?? string.Empty;
            // Lowercasing both sides makes the match case-insensitive; an empty search matches
            // every option, and "ab" matches "Cabin".
            foreach (var option in message.Options.Where(x => (x.Item.Text ?? string.Empty).ToLowerInvariant().Contains(search.ToLowerInvariant())))
            {
                var itemView = new MultipleChoiceOptionView(option);
                itemView.ItemSelected += OptionSelected;
                layoutOptions.AddView(itemView.View);
            }
        }

        private void OptionSelected(MultipleChoiceOptionViewModel option)
        {
            // The message applies the change; this dialog keeps no selection state of its own.
            message.ToggleOption(option);

            if (message.IsMultiSelect)
            {
                // Redrawing with the same filter shows the new selected state while the dialog
                // stays open.
                LoadOptions();
            }
            else
            {
                Dismiss();
            }
        }
    }
}
