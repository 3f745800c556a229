using System;
using Android.Widget;
using Torvevik.Core.Mobile.Droid.Configuration;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Droid.Extensions;

namespace Spotter.Mobile.Droid.Features.Questions.Items
{
    /// <summary>
    /// One option of a multiple-choice question: its text, coloured by whether it is selected.
    /// A tap reports the option through ItemSelected.
    /// </summary>
    public class MultipleChoiceOptionView
    {
        public MultipleChoiceOptionView(MultipleChoiceOptionViewModel option)
        {
            var textView = (TextView)AppState.CurrentActivity.LayoutInflater.Inflate(Resource.Layout.li_questionnaire_questions_multiple_choice_option, null);
            textView.Text = option.Item.Text;
            textView.SetSelected(option.IsSelected);
            textView.Click += (sender, e) => ItemSelected?.Invoke(option);
            View = textView;
        }

        public event Action<MultipleChoiceOptionViewModel> ItemSelected;

        public TextView View { get; }
    }
}
