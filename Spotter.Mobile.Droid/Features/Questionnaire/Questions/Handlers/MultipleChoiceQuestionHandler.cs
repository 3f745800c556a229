/*
 * Handles multiple-choice questions: it builds one row view per visible option, restores the
 * current selection and any free "other" text from the stored answer, and writes changes back
 * through the base SetAnswer. Several answers are stored as one string joined with "##||##". Taps
 * on a row publish a search message that carries ToggleOption as its callback. ToggleOption and
 * typing in the other field rebuild the answer, from the options list in multi-select or as a
 * single value otherwise. InitializeView must run first, because it loads the option lists and
 * views that every other method uses.
 */
namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.Graphics;
    using Android.Text;
    using Android.Views;
    using Android.Widget;
    using Components;
    using Core.Extensions;
    using Core.Features.Questions;
    using Core.PlatformServices;
    using Torvevik.Core.Common.PubSub;
    using Torvevik.Core.Mobile.Common.PlatformServices;
    using Extensions;
    using Features.Questions.Items;
    using Messages;

    /// <summary>
    /// Represents a handler for the <see cref="Common.Questions.QuestionType.MultipleChoice"/> question type.
    /// </summary>
    public class MultipleChoiceQuestionHandler : QuestionTypeHandler
    {
        /// <summary>
        /// Container that LoadItemViews clears and refills with one row per viewable option.
        /// </summary>
        private LinearLayout listItems;

        /// <summary>
        /// Free-text field for the "other" value; hidden unless the question has an other option.
        /// </summary>
        private TextView txtOther;
        private FontAwesomeTextView lblIcon;

        private IMessenger messenger;
        private IKeyValueStorageService storageService;

        /// <summary>
        /// The flags and lists below are filled in InitializeView and read by the handlers
        /// afterwards.
        /// </summary>
        private bool isMultiSelect;
        private bool useSearchModal;
        private bool hasOther;
        private bool hasFocus;
        /// <summary>
        /// The full option list, used for the search message and for building multi-select answers;
        /// viewableOptions is the subset that gets row views.
        /// </summary>
        private List<MultipleChoiceOptionViewModel> options;
        private List<MultipleChoiceOptionViewModel> viewableOptions;

        public MultipleChoiceQuestionHandler(Question model, bool hasFocus) : base(model,
            Resource.Layout.li_questionnaire_questions_multiple_choice)
        {
            this.hasFocus = hasFocus;
            this.messenger = App.Resolve<IMessenger>();
            this.storageService = App.Resolve<IKeyValueStorageService>();
        }

        protected override void InitializeView()
        {
            this.listItems = View.FindViewById<LinearLayout>(Resource.Id.multipleChoiceContainer);
            this.lblIcon = View.FindViewById<FontAwesomeTextView>(Resource.Id.lblIcon);
            this.txtOther = View.FindViewById<TextView>(Resource.Id.txtOther);

            // A null setting counts as single-select.
            this.isMultiSelect = Model.MultipleChoiceAllowMultipleAnswers ?? false;
            this.options = Model.GetOptions();
            this.viewableOptions = Model.GetViewableOptions(this.options);
            this.hasOther = Model.HasOther(this.options);
            // Because this is set to true here, HandleOptionSelected publishes the search message
            // rather than toggling the row directly.
            this.useSearchModal = true;

            // Selection state must be restored before LoadItemViews builds the rows from these
            // view models.
            this.LoadOptions();
            this.ConfigureOther();

            // Typing only writes answers while the inspection is uncommitted, so in other states
            // the other text is display-only.
            if (App.CurrentInspection.State == Common.Inspections.InspectionState.Uncommitted)
            {
                this.txtOther.TextChanged += this.HandleTextChanged;
            }

            this.LoadItemViews();

            string iconName = "icon_down";

            if (iconName != null)
            {
                this.lblIcon.Visibility = ViewStates.Visible;
                this.lblIcon.SetIcon(iconName);
                this.lblIcon.SetTextColor(Color.Black);
            }
            else
            {
                this.lblIcon.Visibility = ViewStates.Gone;
            }

            // Marks only the final visible option; with no visible options nothing is marked.
            if (this.viewableOptions.Any())
            {
                this.viewableOptions.Last().IsLast = true;
            }

            if (this.hasOther)
            {
                this.txtOther.Visibility = ViewStates.Visible;
            }
        }

        private void LoadOptions()
        {
            // Multi-select only: a stored answer such as "A##||##B##||##x" selects the options
            // whose text is "A" or "B", and "x", which matches no defined option, goes into the
            // other field.
            if (this.isMultiSelect)
            {
                var answers = this.GetMultiAnswers();

                foreach (var option in this.viewableOptions)
                {
                    option.IsSelected = answers.Any(x => x == option.Item.Text);
                }

                // An entry counts as other text when it equals none of the defined option texts.
                var hasOtherValue = this.GetMultiAnswers().Any(x =>
                    this.Model.MultipleChoiceOptions.Select(y => y.Text).All(y => y != x));

                if (hasOtherValue)
                {
                    this.txtOther.Text = this.GetMultiAnswers().FirstOrDefault(x =>
                        !this.Model.MultipleChoiceOptions.Select(y => y.Text).Contains(x));
                }
            }
        }

        private void LoadItemViews()
        {
            // Clearing first means a repeated call does not leave duplicate rows behind.
            this.listItems.RemoveAllViews();

            for (int i = 0; i < this.viewableOptions.Count; i++)
            {
                var itemView = new MultipleChoiceOptionView(this.viewableOptions[i]);
                // The subscription routes every row tap through HandleOptionSelected.
                itemView.ItemSelected += this.HandleOptionSelected;
                this.listItems.AddView(itemView.View);
            }
        }

        /// <summary>
        /// Hides the other field when it is not used; otherwise sets its hint from the other label
        /// and fills it from the stored answer.
        /// </summary>
        private void ConfigureOther()
        {
            if (!this.hasOther)
            {
                this.txtOther.Visibility = ViewStates.Gone;
                return;
            }

            this.txtOther.Visibility = ViewStates.Visible;
            this.txtOther.Hint = $"Enter {this.Model.MultipleChoiceOtherLabel} here...";

            if (this.isMultiSelect)
            {
                var multiAnswers = this.Model.GetMultiAnswers();

                // Marks the option whose text equals the other label as selected (hasOther is true
                // on this branch), so SetMultiAnswers keeps including the typed text.
                this.options.FirstOrDefault(x => x.Item.Text == this.Model.MultipleChoiceOtherLabel).IsSelected = this.hasOther;
                this.txtOther.Text = multiAnswers.FirstOrDefault(x =>
                    !this.Model.MultipleChoiceOptions.Select(y => y.Text).Contains(x));
            }
            else
            {
                // Single-select keeps the whole answer in the field, whichever option it came
                // from.
                this.txtOther.Text = this.Model.Answer;
            }

            // The keyboard is only opened when the question should take focus and there is no
            // other text yet.
            if (this.hasFocus && string.IsNullOrEmpty(this.txtOther.Text))
            {
                this.txtOther.RequestFocus();
                (Torvevik.Core.Mobile.Droid.Configuration.AppState.CurrentActivity.GetSystemService(Android.Content.Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager).ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Implicit, Android.Views.InputMethods.HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// Publishes the full option list and the multi-select flag; the receiver calls
        /// ToggleOption for each chosen option. The option passed in is not used.
        /// </summary>
        private void SearchOptions(MultipleChoiceOptionViewModel option)
        {
            this.messenger.Publish(new ShowSearchMultipleChoiceMessage(this.options, this.isMultiSelect, this.ToggleOption));
        }

        /// <summary>
        /// Multi-select rebuilds the joined answer with the typed text and sets noReload, so typing
        /// does not publish reload messages; single-select stores the raw text as the answer.
        /// </summary>
        private void HandleTextChanged(object sender, EventArgs e)
        {
            if (this.isMultiSelect)
            {
                this.SetMultiAnswers(true, noReload: true);
            }
            else
            {
                this.SetAnswer(this.txtOther.Text, false, true);
            }
        }

        private void HandleOptionSelected(MultipleChoiceOptionViewModel option)
        {
            if (!this.useSearchModal)
            {
                this.ToggleOption(option);
            }
            else
            {
                this.SearchOptions(option);
            }
        }

        /// <summary>
        /// Flips the option's state first, so the branches below act on the new value.
        /// </summary>
        private void ToggleOption(MultipleChoiceOptionViewModel option)
        {
            option.IsSelected = !option.IsSelected;

            if (this.isMultiSelect)
            {
                var isOtherOption = option.Item.Text == this.Model.MultipleChoiceOtherLabel;

                // Passes addOther when the other option has just been selected and removeOther
                // when it has just been cleared, and always asks for a reload.
                this.SetMultiAnswers(option.IsSelected && isOtherOption, !option.IsSelected && isOtherOption, forceReload: true);
            }
            else if (option.IsSelected)
            {
                // An option with no matching entry in the defined list, such as the other option,
                // stores an empty answer; the user's text then arrives through HandleTextChanged.
                var isUnlistedOption = this.Model.MultipleChoiceOptions.All(x => x.Text != option.Item.Text);
                this.SetAnswer(
                    isUnlistedOption ? string.Empty : option.Item.Text, true);
            }
            else
            {
                // Clearing the single selection stores null.
                this.SetAnswer(null, true);
            }
        }

        /// <summary>
        /// Builds the multi-select answer with the other text first, followed by the selected
        /// option texts in list order. For example, other text "x" with A and B selected gives
        /// "x##||##A##||##B", and no entries gives null.
        /// </summary>
        private void SetMultiAnswers(bool addOther = false, bool removeOther = false, bool forceReload = false, bool noReload = false)
        {
            var answers = new List<string>();

            // The other text is only added when AllowOther is true and the other option is
            // selected, or addOther is requested without removeOther.
            if (this.Model.MultipleChoiceAllowOther.HasValue &&
                this.Model.MultipleChoiceAllowOther.Value &&
                ((addOther && !removeOther) || this.options.FirstOrDefault(x => x.Item.Text == this.Model.MultipleChoiceOtherLabel).IsSelected))
            {
                answers.Add(this.txtOther.Text);
            }

            // The other option itself is excluded; its typed text stands in for it.
            answers.AddRange(this.options.Where(x => x.IsSelected && x.Item.Text != this.Model.MultipleChoiceOtherLabel)
                .Select(x => x.Item.Text));

            this.SetAnswer(answers.Count == 0 ? null : string.Join("##||##", answers), forceReload, noReload);
        }
    }
}
