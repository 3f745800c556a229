using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.Configuration;
using Torvevik.Core.Mobile.Droid.UI.ListViewAdapters;
using Spotter.Common.Questions;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Dashboard;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.QuestionMedia;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Droid.Extensions;
using Spotter.Mobile.Droid.Features.Components;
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
        private const int CaptureMediaRequest = 1;
        private const int ChooseMediaRequest = 2;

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
        private Question additionalShown;
        private Question mediaQuestion;
        private Java.IO.File captureFile;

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
            FindViewById<Button>(Resource.Id.btnSubmit).Visibility = inspection.IsReadOnly() ? ViewStates.Gone : ViewStates.Visible;

            FindViewById<Button>(Resource.Id.btnDashboard).Click += (s, e) => messenger.Publish(new ShowDashboardMessage());
            btnPrevious.Click += (s, e) => messenger.Publish(new PreviousCategoryClickedMessage());
            btnNext.Click += (s, e) => messenger.Publish(new NextCategoryClickedMessage());
            FindViewById<Button>(Resource.Id.btnSubmit).Click += (s, e) => messenger.Publish(new SubmitInspectionMessage());
            FindViewById<Button>(Resource.Id.btnDiagnostics).Click += (s, e) => LaunchIntent<Diagnostics.DiagnosticsActivity>();
            ApplyTenantColors(FindViewById<View>(Resource.Id.layoutHeader), FindViewById<View>(Resource.Id.btnSubmit));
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
            Subscribe<SubmitInspectionMessage>(m => { if (InFront) Submit(); });
            Subscribe<InspectionSubmittedMessage>(m => { if (InFront) Finish(); });
            Subscribe<PreviousCategoryClickedMessage>(m => { if (InFront) ChangeCategory(Arguments(category).PreviousCategory); });
            Subscribe<NextCategoryClickedMessage>(m => { if (InFront) ChangeCategory(Arguments(category).NextCategory); });
            Subscribe<ReloadQuestionsMessage>(m => { if (InFront) LoadQuestions(m.Question); });
            Subscribe<ReloadAdditionalQuestionsMessage>(m => { if (InFront) LoadQuestions(null); });
            Subscribe<UpdateProgressMessage>(m => { if (InFront) UpdateProgress(); });
            Subscribe<GeneralInfoChangedMessage>(m => { if (InFront) ShowGeneralInfo(); });
            Subscribe<ShowTextAreaPopupMessage>(ShowTextAreaPopup);
            Subscribe<ShowSearchMultipleChoiceMessage>(ShowSearchMultipleChoice);
            Subscribe<ShowDatePickerPopupMessage>(ShowDatePickerPopup);
            Subscribe<ConfirmNotApplicableQuestionMessage>(ConfirmNotApplicable);
            Subscribe<ShowAdditionalQuestionsMessage>(m => { if (InFront) ToggleAdditionalQuestions(m.Question); });
            Subscribe<InspectionNameChangedMessage>(m => { if (InFront) lblTitle.Text = inspection.Name; });
            Subscribe<ShowEditCategoryNameDialogMessage>(ShowEditCategoryName);
            Subscribe<CategoryNameChangedMessage>(m => { if (InFront) CategoryNameChanged(m); });
            Subscribe<DuplicateCategoryMessage>(m => { if (InFront) DuplicateCategory(m.ViewModel); });
            Subscribe<DeleteCategoryMessage>(m => { if (InFront) ConfirmDeleteCategory(m.ViewModel); });
            Subscribe<CaptureMediaMessage>(m => { if (InFront) StartMediaIntent(m.Question, true); });
            Subscribe<ChooseMediaMessage>(m => { if (InFront) StartMediaIntent(m.Question, false); });
            Subscribe<EditMediaTitleMessage>(ShowEditMediaTitle);
            Subscribe<MediaTitleChangedMessage>(m => { if (InFront) LoadQuestions(null); });
            Subscribe<ShowMediaMessage>(m => { if (InFront) ShowMedia(m); });
            Subscribe<DeleteMediaMessage>(m => { if (InFront) ConfirmDeleteMedia(m); });
            Subscribe<ShowSignaturePopupMessage>(ShowSignaturePopup);
            SetUpNameAndCategoryActions();
            SetUpRouting();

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
            ShowCategoryActions();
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
        private InspectionStatus UpdateProgress()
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
            return status;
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

            QuestionGroup previous = null;
            foreach (var viewModel in viewModels)
            {
                var group = category.Item.QuestionGroups.FirstOrDefault(x => x.Id == viewModel.Item.QuestionGroupId || x.ClientId == viewModel.Item.QuestionGroupClientId);
                viewModel.GroupName = group != null && group.ShowLabel ? group.Name : null;
                viewModel.FirstInGroup = group != null && group != previous;
                previous = group;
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

            ShowRowExtras(view, question, handler);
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
                case QuestionType.YesNo:
                case QuestionType.Checkbox:
                    return new YesNoQuestionHandler(viewModel.Item);
                case QuestionType.Slider:
                    return new SliderQuestionHandler(viewModel.Item);
                case QuestionType.DateTime:
                    return new DateTimeQuestionHandler(viewModel.Item);
                case QuestionType.Location:
                    return new LocationQuestionHandler(viewModel.Item);
                case QuestionType.Acknowledge:
                    return new AcknowledgeQuestionHandler(viewModel.Item);
                case QuestionType.Media:
                    return new MediaQuestionHandler(viewModel.Item, !inspection.IsReadOnly());
                case QuestionType.Signature:
                    return new SignatureQuestionHandler(viewModel.Item, !inspection.IsReadOnly());
                default:
                    return null;
            }
        }

        /// <summary>
        /// An incomplete inspection is refused with the categories still open; a complete one is
        /// submitted (and queued for upload with auto-sync on), and the dashboard shows it.
        /// </summary>
        private async void Submit()
        {
            var status = UpdateProgress();
            if (!status.InspectionComplete)
            {
                var open = categories.Where(x => !x.IsComplete).Select(x => x.Item.Name);
                AlertView.ShowError($"{status.TotalAnswered} of {status.TotalQuestions} questions are answered. Please complete: {string.Join(", ", open)}.", "OK");
                return;
            }

            await Mediator.ExecuteAsync(new SubmitLocalInspectionCommand { Inspection = inspection });
            messenger.Publish(new InspectionSubmittedMessage());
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

        /// <summary>
        /// Wires the edit button by the title and the buttons for the selected category.
        /// </summary>
        private void SetUpNameAndCategoryActions()
        {
            var btnEditName = FindViewById<Button>(Resource.Id.btnEditName);
            btnEditName.Visibility = inspection.IsReadOnly() ? ViewStates.Gone : ViewStates.Visible;
            btnEditName.Click += (s, e) => ShowEditName(inspection.Name, "Inspection name", name =>
            {
                inspection.Name = name;
                Execute(new SaveInspectionCommand(inspection));
                messenger.Publish(new InspectionNameChangedMessage());
            });

            FindViewById<Button>(Resource.Id.btnRename).Click += (s, e) => messenger.Publish(new ShowEditCategoryNameDialogMessage(category.Item));
            FindViewById<Button>(Resource.Id.btnDuplicate).Click += (s, e) => messenger.Publish(new DuplicateCategoryMessage(category));
            FindViewById<Button>(Resource.Id.btnDelete).Click += (s, e) => messenger.Publish(new DeleteCategoryMessage(category));
            FindViewById<Button>(Resource.Id.btnNotApplicable).Click += (s, e) => ToggleNotApplicable();
        }

        /// <summary>
        /// Shows the selected category's actions where they are allowed: rename a category of the
        /// template (not General Info), duplicate one that allows duplicates, delete a duplicate or
        /// an optional one, N/A for an optional one (selected while set). A read-only inspection
        /// offers none.
        /// </summary>
        private void ShowCategoryActions()
        {
            var item = category.Item;
            var editable = !inspection.IsReadOnly() && !item.IsInfo;
            ShowButton(Resource.Id.btnRename, editable);
            ShowButton(Resource.Id.btnDuplicate, editable && item.AllowDuplicates);
            ShowButton(Resource.Id.btnDelete, editable && (item.IsDuplicate || item.IsOptional));
            ShowButton(Resource.Id.btnNotApplicable, editable && item.IsOptional).Selected = item.IsNotApplicable;
        }

        private Button ShowButton(int id, bool visible)
        {
            var button = FindViewById<Button>(id);
            button.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            return button;
        }

        private void ShowEditCategoryName(ShowEditCategoryNameDialogMessage message)
        {
            if (InFront)
            {
                ShowEditName(message.Category.Name, "Category name", name =>
                {
                    message.Category.Name = name;
                    Execute(new SaveCategoryCommand(message.Category));
                    messenger.Publish(new CategoryNameChangedMessage(name, message.Category.SortOrder));
                });
            }
        }

        private void ShowEditName(string name, string hint, Action<string> save)
        {
            var fragment = new EditNameFragment();
            fragment.Initialize(name, hint, save);
            ShowModal(fragment);
        }

        /// <summary>
        /// The renamed category is the selected one: its header and the list show the new name.
        /// </summary>
        private void CategoryNameChanged(CategoryNameChangedMessage message)
        {
            lblCategory.Text = message.Name;
            UpdateProgress();
        }

        /// <summary>
        /// CopyCategoryCommand copies the category with its answers reset; the copy goes into the
        /// inspection right after the original, is saved and is shown.
        /// </summary>
        private void DuplicateCategory(CategoryViewModel viewModel)
        {
            var copy = Execute(new CopyCategoryCommand(viewModel.Item, inspection)).Result;
            inspection.Categories.Insert(inspection.Categories.IndexOf(viewModel.Item) + 1, copy);
            Execute(new SaveInspectionCommand(inspection));

            var copyViewModel = new CategoryViewModel { Item = copy };
            categories.Insert(categories.IndexOf(viewModel) + 1, copyViewModel);
            ChangeCategory(copyViewModel);
        }

        private void ConfirmDeleteCategory(CategoryViewModel viewModel)
        {
            AlertView.ShowConfirm($"Delete the category \"{viewModel.Item.Name}\" and its answers?", new Dictionary<string, Action>
            {
                { "Yes", () => DeleteCategory(viewModel) }
            }, "Are You Sure?", "No");
        }

        /// <summary>
        /// Removes the category from the inspection and saves it; the category before it is shown.
        /// </summary>
        private void DeleteCategory(CategoryViewModel viewModel)
        {
            var index = categories.IndexOf(viewModel);
            Execute(new DeleteCategoryCommand(viewModel.Item, inspection));
            categories.Remove(viewModel);
            ChangeCategory(categories.ElementAtOrDefault(index - 1) ?? categories.FirstOrDefault());
        }

        /// <summary>
        /// Marks the selected category not applicable, or applicable again, and saves it; the
        /// progress counts a not-applicable category's questions as answered.
        /// </summary>
        private void ToggleNotApplicable()
        {
            category.Item.IsNotApplicable = !category.Item.IsNotApplicable;
            Execute(new SaveCategoryCommand(category.Item));
            ShowCategoryActions();
            UpdateProgress();
        }

        /// <summary>
        /// The date picker for a date question: it starts on the answer, else the question's
        /// default, and keeps to its min and max dates; Done answers with the date as
        /// SaveNewQuestionCommand formats defaults ("g"), Clear empties the answer.
        /// </summary>
        private void ShowDatePickerPopup(ShowDatePickerPopupMessage message)
        {
            if (InFront && !inspection.IsReadOnly())
            {
                var question = message.Question;
                var current = DateTime.TryParse(question.Answer, out var answered) ? answered : question.DateDefaultDate;
                var dialog = new DatePickerPopupDialog();
                dialog.Initialize(date => message.SetAnswerAction(date?.ToString("g"), true, false), current, question.DateMinDate, question.DateMaxDate);
                ShowModal(dialog);
            }
        }

        private void ConfirmNotApplicable(ConfirmNotApplicableQuestionMessage message)
        {
            if (InFront)
            {
                AlertView.ShowConfirm("Mark this question not applicable? Its answer is cleared.", new Dictionary<string, Action>
                {
                    { "Yes", message.ConfirmedAction }
                }, "Not Applicable", "No");
            }
        }

        /// <summary>
        /// The row's extras, for a question with a handler: N/A where the question allows it (asked
        /// to confirm; tapped again, the question applies again), which hides the answer; and its
        /// additional questions, in a panel under the row while it is the one opened, each with
        /// Delete.
        /// </summary>
        private void ShowRowExtras(View view, Question question, QuestionTypeHandler handler)
        {
            if (handler == null)
            {
                return;
            }

            var btnNotApplicable = view.FindViewById<Button>(Resource.Id.btnQuestionNotApplicable);
            btnNotApplicable.Visibility = question.AllowNotApplicable ? ViewStates.Visible : ViewStates.Gone;
            btnNotApplicable.SetSelected(question.IsNotApplicable);
            btnNotApplicable.Click += (s, e) =>
            {
                if (question.IsNotApplicable)
                {
                    question.IsNotApplicable = false;
                    handler.SetAnswer(null, true);
                }
                else
                {
                    messenger.Publish(new ConfirmNotApplicableQuestionMessage(() =>
                    {
                        question.IsNotApplicable = true;
                        handler.SetAnswer(null, true);
                    }));
                }
            };
            view.FindViewById<LinearLayout>(Resource.Id.layoutAnswer).Visibility = question.IsNotApplicable ? ViewStates.Gone : ViewStates.Visible;

            var btnAdditional = view.FindViewById<Button>(Resource.Id.btnAdditional);
            btnAdditional.Text = $"Additional questions ({question.AdditionalQuestions.Count})";
            btnAdditional.Visibility = question.AdditionalQuestions.Any() ? ViewStates.Visible : ViewStates.Gone;
            btnAdditional.Click += (s, e) => messenger.Publish(new ShowAdditionalQuestionsMessage(question));

            if (question == additionalShown)
            {
                var layoutAdditional = view.FindViewById<LinearLayout>(Resource.Id.layoutAdditional);
                layoutAdditional.Visibility = ViewStates.Visible;
                foreach (var additional in question.AdditionalQuestions.OrderBy(x => x.SortOrder).ToList())
                {
                    var row = QuestionView(new QuestionViewModel(additional));
                    var btnDelete = row.FindViewById<Button>(Resource.Id.btnDeleteQuestion);
                    btnDelete.Visibility = inspection.IsReadOnly() ? ViewStates.Gone : ViewStates.Visible;
                    btnDelete.Click += (s, e) => DeleteAdditionalQuestion(additional);
                    layoutAdditional.AddView(row);
                }
            }
        }

        /// <summary>
        /// Opens the panel of the question's additional questions, closing any other; a second tap
        /// closes it.
        /// </summary>
        private void ToggleAdditionalQuestions(Question question)
        {
            additionalShown = additionalShown == question ? null : question;
            LoadQuestions(question);
        }

        private void DeleteAdditionalQuestion(Question question)
        {
            Execute(new Core.Features.Questions.DeleteQuestionCommand(question, inspection));
            LoadQuestions(null);
        }

        /// <summary>
        /// The phone's camera (or sound recorder), told to write into a new file on the shared
        /// storage, or its gallery, for the question's media type; the answer comes back to
        /// OnActivityResult.
        /// </summary>
        private void StartMediaIntent(Question question, bool capture)
        {
            var type = question.MediaMediaType ?? MediaType.Photo;
            mediaQuestion = question;
            Intent intent;
            if (capture)
            {
                intent = new Intent(type == MediaType.Video ? MediaStore.ActionVideoCapture : type == MediaType.Audio ? MediaStore.Audio.Media.RecordSoundAction : MediaStore.ActionImageCapture);
                var extension = type == MediaType.Video ? ".mp4" : type == MediaType.Audio ? ".m4a" : ".jpg";
                captureFile = new Java.IO.File(System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, Guid.NewGuid() + extension));
                intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(captureFile));
            }
            else
            {
                intent = new Intent(Intent.ActionGetContent).SetType(type == MediaType.Video ? "video/*" : type == MediaType.Audio ? "audio/*" : "image/*");
            }

            StartActivityForResult(intent, capture ? CaptureMediaRequest : ChooseMediaRequest);
        }

        /// <summary>
        /// The camera's or gallery's answer for the question that asked: its file (the returned
        /// one, else the one the camera was told to write) is added to the question. Cancelled,
        /// nothing changes.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            var question = mediaQuestion;
            mediaQuestion = null;
            var path = data?.Data?.Path ?? (requestCode == CaptureMediaRequest ? captureFile?.Path : null);
            if (question != null && resultCode == Result.Ok && path != null)
            {
                AddMedia(question, path);
            }
        }

        /// <summary>
        /// Copies the file into the app's media folder, scales a photo to the tenant's PhotoQuality
        /// (off the UI thread, as the scaling waits on a task) and adds it to the question as a new
        /// item, which is saved; where titles are required, its title is asked for.
        /// </summary>
        private async void AddMedia(Question question, string path)
        {
            var type = question.MediaMediaType ?? MediaType.Photo;
            var filePath = Execute(new CopyQuestionMediaToLocalDirectoryCommand { FilePath = path, IsRelative = false }).Result;
            if (type == MediaType.Photo)
            {
                await Mediator.ExecuteAsync(new ResizeImageCommand { FilePath = filePath });
            }

            var media = new QuestionMedia { ClientId = Guid.NewGuid(), MediaType = type, FilePath = filePath, Created = DateTime.UtcNow, Modified = DateTime.UtcNow };
            question.Media.Add(media);
            Execute(new Core.Features.Questions.SaveQuestionCommand(question));
            LoadQuestions(question);
            UpdateProgress();

            if (question.MediaRequireTitle == true)
            {
                messenger.Publish(new EditMediaTitleMessage(question, media));
            }
        }

        private void ShowEditMediaTitle(EditMediaTitleMessage message)
        {
            if (InFront && !inspection.IsReadOnly())
            {
                var fragment = new EditMediaTitleFragment();
                fragment.Initialize(message);
                ShowModal(fragment);
            }
        }

        /// <summary>
        /// A photo opens in the viewer; a clip or recording in the phone's player.
        /// </summary>
        private void ShowMedia(ShowMediaMessage message)
        {
            if (message.QuestionMedia.MediaType == MediaType.Photo)
            {
                var fragment = new MediaViewerFragment();
                fragment.Initialize(message);
                ShowModal(fragment);
            }
            else
            {
                var file = new Java.IO.File(App.Resolve<IFileStorageService>().GetFullPath(message.QuestionMedia.FilePath));
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.FromFile(file)));
            }
        }

        private void ConfirmDeleteMedia(DeleteMediaMessage message)
        {
            AlertView.ShowConfirm("Delete this item and its file?", new Dictionary<string, Action>
            {
                { "Yes", () => DeleteMedia(message.Question, message.Media) }
            }, "Are You Sure?", "No");
        }

        /// <summary>
        /// Removes the item from its question with its file, and saves the question.
        /// </summary>
        private void DeleteMedia(Question question, QuestionMedia media)
        {
            question.Media.Remove(media);
            App.Resolve<IFileStorageService>().Delete(media.FilePath);
            Execute(new Core.Features.Questions.SaveQuestionCommand(question));
            LoadQuestions(question);
            UpdateProgress();
        }

        private void ShowSignaturePopup(ShowSignaturePopupMessage message)
        {
            if (InFront && !inspection.IsReadOnly())
            {
                var fragment = new SignaturePopupFragment();
                fragment.Initialize(message);
                ShowModal(fragment);
            }
        }

        /// <summary>
        /// Route, where the inspection allows routing and can still be edited, asks for the user
        /// to send it to.
        /// </summary>
        private void SetUpRouting()
        {
            var btnRoute = ShowButton(Resource.Id.btnRoute, inspection.AllowRouting && !inspection.IsReadOnly());
            btnRoute.Click += (s, e) =>
            {
                var fragment = new RouteInspectionFragment();
                fragment.Initialize(inspection);
                ShowModal(fragment);
            };
        }
    }
}
