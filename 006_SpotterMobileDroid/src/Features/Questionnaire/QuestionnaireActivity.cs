using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Droid.Configuration;
using Torvevik.Core.Mobile.Droid.UI.ListViewAdapters;
using Spotter.Common.Questions;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Dashboard;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers;

namespace Spotter.Mobile.Droid.Features.Questionnaire
{
    /// <summary>
    /// Answers App.CurrentInspection category by category: its title, the signed-in user, the first
    /// two general-info answers and the progress above; the categories with their completion; the
    /// questions of the chosen one, each through its type's handler; Previous and Next below.
    /// </summary>
    [Activity(Label = "Questionnaire")]
    public class QuestionnaireActivity : BaseActivity
    {
        private TextView lblTitle;
        private TextView lblGeneralOne;
        private TextView lblGeneralTwo;
        private TextView lblProgress;
        private TextView lblCategory;
        private ListView lstCategories;
        private LinearLayout layoutQuestions;
        private Button btnPrevious;
        private Button btnNext;

        private Inspection inspection;
        private List<CategoryViewModel> categories;
        private CategoryViewModel category;
        private IMessenger messenger;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_questionnaire);

            inspection = App.CurrentInspection;
            messenger = App.Resolve<IMessenger>();

            lblTitle = FindViewById<TextView>(Resource.Id.lblTitle);
            lblGeneralOne = FindViewById<TextView>(Resource.Id.lblGeneralOne);
            lblGeneralTwo = FindViewById<TextView>(Resource.Id.lblGeneralTwo);
            lblProgress = FindViewById<TextView>(Resource.Id.lblProgress);
            lblCategory = FindViewById<TextView>(Resource.Id.lblCategory);
            lstCategories = FindViewById<ListView>(Resource.Id.lstCategories);
            layoutQuestions = FindViewById<LinearLayout>(Resource.Id.layoutQuestions);
            btnPrevious = FindViewById<Button>(Resource.Id.btnPrevious);
            btnNext = FindViewById<Button>(Resource.Id.btnNext);

            lblTitle.Text = inspection.Name;
            FindViewById<TextView>(Resource.Id.lblUser).Text = StorageService.GetByKey("UserName");
            FindViewById<TextView>(Resource.Id.lblReadOnly).Visibility = inspection.IsReadOnly() ? ViewStates.Visible : ViewStates.Gone;

            FindViewById<Button>(Resource.Id.btnDashboard).Click += (s, e) => messenger.Publish(new ShowDashboardMessage());
            btnPrevious.Click += (s, e) => messenger.Publish(new PreviousCategoryClickedMessage());
            btnNext.Click += (s, e) => messenger.Publish(new NextCategoryClickedMessage());
            lstCategories.ItemClick += (s, e) => ChangeCategory(categories[e.Position]);

            // General info comes first, as the category the status marks with IsInfo.
            var all = inspection.Info.Any()
                ? new[] { new Category { Name = "General Info", IsInfo = true, Questions = inspection.Info } }.Concat(inspection.Categories)
                : inspection.Categories;
            categories = all.Select(x => new CategoryViewModel { Item = x }).ToList();
            if (categories.Any())
            {
                categories.First().IsFirst = true;
                categories.Last().IsLast = true;
            }

            // The messenger keeps subscriptions for good, so each handler acts only while this
            // questionnaire is the one in front.
            Subscribe<ShowDashboardMessage>(m => { if (InFront) Finish(); });
            Subscribe<PreviousCategoryClickedMessage>(m => { if (InFront) ChangeCategory(Arguments(category).PreviousCategory); });
            Subscribe<NextCategoryClickedMessage>(m => { if (InFront) ChangeCategory(Arguments(category).NextCategory); });
            Subscribe<ReloadQuestionsMessage>(m => { if (InFront) LoadQuestions(m.Question); });
            Subscribe<ReloadAdditionalQuestionsMessage>(m => { if (InFront) LoadQuestions(null); });
            Subscribe<UpdateProgressMessage>(m => { if (InFront) UpdateProgress(); });
            Subscribe<GeneralInfoChangedMessage>(m => { if (InFront) ShowGeneralInfo(); });
            Subscribe<ShowTextAreaPopupMessage>(ShowTextAreaPopup);
            Subscribe<ShowSearchMultipleChoiceMessage>(ShowSearchMultipleChoice);

            ShowGeneralInfo();
            ChangeCategory(categories.FirstOrDefault());
        }

        private bool InFront => AppState.CurrentActivity == this;

        private ChangeCategoryArguments Arguments(CategoryViewModel viewModel)
        {
            var index = categories.IndexOf(viewModel);
            return new ChangeCategoryArguments
            {
                Category = viewModel,
                PreviousCategory = categories.ElementAtOrDefault(index - 1),
                NextCategory = index < 0 ? null : categories.ElementAtOrDefault(index + 1)
            };
        }

        private void ChangeCategory(CategoryViewModel viewModel)
        {
            if (viewModel == null)
            {
                return;
            }

            var arguments = Arguments(viewModel);
            category = arguments.Category;
            categories.ForEach(x => x.IsSelected = x == category);
            lblCategory.Text = category.Item.Name;
            btnPrevious.Enabled = arguments.PreviousCategory != null;
            btnNext.Enabled = arguments.NextCategory != null;

            LoadQuestions(null);
            UpdateProgress();
        }

        private void ShowGeneralInfo()
        {
            lblGeneralOne.Text = inspection.FirstField();
            lblGeneralTwo.Text = inspection.SecondField();
        }

        /// <summary>
        /// The answered count and each category's completion, as GetInspectionStatusQuery gives them.
        /// </summary>
        private void UpdateProgress()
        {
            var status = Request(new GetInspectionStatusQuery(inspection));
            lblProgress.Text = $"{status.TotalAnswered} of {status.TotalQuestions} answered";

            foreach (var viewModel in categories)
            {
                viewModel.IsComplete = viewModel.Item.IsInfo
                    ? status.CompleteCategories.Any(x => x.IsInfo)
                    : status.CompleteCategories.Contains(viewModel.Item);
            }

            lstCategories.Adapter = new ObjectCellListViewAdapter<CategoryViewModel, CategoryCell>(this, categories);
        }

        /// <summary>
        /// One row per question of the category in order, each followed by its dependent questions
        /// while their parent's answer enables them. The question that asked for the reload keeps
        /// the focus.
        /// </summary>
        private void LoadQuestions(Question focused)
        {
            layoutQuestions.RemoveAllViews();
            if (category == null)
            {
                return;
            }

            var viewModels = new List<QuestionViewModel>();
            foreach (var question in category.Item.Questions.OrderBy(x => x.SortOrder))
            {
                viewModels.Add(new QuestionViewModel(question));
                viewModels.AddRange(question.DependentQuestions.OrderBy(x => x.SortOrder)
                    .Where(x => Request(new IsDependentQuestionEnabledQuery(x, question, inspection)))
                    .Select(x => new QuestionViewModel(x)));
            }

            for (var i = 0; i < viewModels.Count; i++)
            {
                var viewModel = viewModels[i];
                var group = category.Item.QuestionGroups.FirstOrDefault(x => x.Id == viewModel.Item.QuestionGroupId || x.ClientId == viewModel.Item.QuestionGroupClientId);
                viewModel.GroupName = group != null && group.ShowLabel ? group.Name : null;
                viewModel.FirstInGroup = group != null && (i == 0 || viewModels[i - 1].Item.QuestionGroupId != viewModel.Item.QuestionGroupId);
                viewModel.HasFocus = viewModel.Item == focused;
                layoutQuestions.AddView(QuestionView(viewModel));
            }
        }

        /// <summary>
        /// The question row: text, flag, hint and group label, the completed marker, and inside it
        /// the layout of the handler for the question's type. A type without a handler shows its
        /// text only.
        /// </summary>
        private View QuestionView(QuestionViewModel viewModel)
        {
            var question = viewModel.Item;
            var view = LayoutInflater.Inflate(Resource.Layout.layout_question_cell, null);

            var lblGroup = view.FindViewById<TextView>(Resource.Id.lblGroup);
            lblGroup.Text = viewModel.GroupName;
            lblGroup.Visibility = viewModel.FirstInGroup && viewModel.GroupName != null ? ViewStates.Visible : ViewStates.Gone;

            view.FindViewById<TextView>(Resource.Id.lblQuestion).Text = question.Text;

            var lblFlag = view.FindViewById<TextView>(Resource.Id.lblFlag);
            lblFlag.Text = $"Flag: {question.Flag}";
            lblFlag.Visibility = question.Flag == Flag.None ? ViewStates.Gone : ViewStates.Visible;

            var lblHint = view.FindViewById<TextView>(Resource.Id.lblHint);
            lblHint.Text = question.Hint;
            lblHint.Visibility = string.IsNullOrEmpty(question.Hint) ? ViewStates.Gone : ViewStates.Visible;

            var layoutCompleted = view.FindViewById<LinearLayout>(Resource.Id.layoutCompleted);
            layoutCompleted.Visibility = question.IsComplete() ? ViewStates.Visible : ViewStates.Invisible;

            var handler = Handler(viewModel);
            if (handler != null)
            {
                var answerView = LayoutInflater.Inflate(handler.ViewId, null);
                view.FindViewById<LinearLayout>(Resource.Id.layoutAnswer).AddView(answerView);
                handler.SetView(answerView, layoutCompleted);
            }

            return view;
        }

        private QuestionTypeHandler Handler(QuestionViewModel viewModel)
        {
            switch (viewModel.Item.Type)
            {
                case QuestionType.Text:
                    return new TextQuestionHandler(viewModel.Item, !inspection.IsReadOnly());
                case QuestionType.MultipleChoice:
                    return new MultipleChoiceQuestionHandler(viewModel.Item, viewModel.HasFocus);
                default:
                    return null;
            }
        }

        private void ShowTextAreaPopup(ShowTextAreaPopupMessage message)
        {
            if (InFront && !inspection.IsReadOnly())
            {
                var fragment = new TextAreaPopupFragment();
                fragment.Initialize(message);
                ShowModal(fragment);
            }
        }

        private void ShowSearchMultipleChoice(ShowSearchMultipleChoiceMessage message)
        {
            if (InFront && !inspection.IsReadOnly())
            {
                var fragment = new SearchMultipleChoiceFragment();
                fragment.Initialize(message);
                ShowModal(fragment);
            }
        }
    }
}
