/*
 * Provides the shared base for question handlers: it stores the question model, resolves the
 * mediator, alert view and messenger, and saves answers. SetView must be called before SetAnswer,
 * because it assigns View and LayoutCompleted and then runs the subclass InitializeView. SetAnswer
 * updates the model, runs the flag and save commands at the same time, and then publishes reload,
 * progress and general-info messages depending on what changed.
 */
namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
    using System.Linq;
    using System.Threading.Tasks;
    using Android.Views;
    using Android.Widget;
    using Common.Questions;
    using Core.PlatformServices;
    using Core.Extensions;
    using Core.Features.Questions;
    using Core.Mediator;
    using Torvevik.Core.Common.PubSub;
    using Torvevik.Core.Mobile.Common.UI;
    using System;

    /// <summary>
    /// Represents the base implementation of a question type handler.
    /// </summary>
    public abstract class QuestionTypeHandler
    {
        protected readonly Question Model;
        private readonly IAsyncMediator mediator;

        protected View View;
        protected LinearLayout LayoutCompleted;
        protected IConfirmableAlertView AlertView;

        /// <summary>
        /// viewId is the layout resource the subclass chooses.
        /// </summary>
        protected QuestionTypeHandler(Question model, int viewId)
        {
            this.Model = model;
            this.ViewId = viewId;
            this.mediator = App.Resolve<IAsyncMediator>();
            this.AlertView = App.Resolve<IConfirmableAlertView>();
            this.Messenger = App.Resolve<IMessenger>();
        }

        /// <summary>
        /// Gets the view ID.
        /// </summary>
        public int ViewId { get; private set; }
        protected IMessenger Messenger { get; set; }

        /// <summary>
        /// Sets the view.
        /// </summary>
        public void SetView(View view, LinearLayout layoutCompleted)
        {
            this.View = view;
            this.LayoutCompleted = layoutCompleted;
            this.InitializeView();
        }

        /// <summary>
        /// Sets the answer and ooperates the data binding logic.
        /// </summary>
        public async void SetAnswer(string answer, bool? forceReload = false, bool? noReload = false)
        {
            // Read-only inspections are left unchanged.
            if (App.CurrentInspection.IsReadOnly()) return;

            // Answering accepts the question: the flag is cleared on it and on every dependent
            // question.
            if (this.Model.NeedsAcceptance)
            {
                this.Model.DependentQuestions.ForEach(x => x.NeedsAcceptance = false);
                this.Model.NeedsAcceptance = false;
            }

            this.Model.AnsweredById = App.UserId;
            // The old answer, multi-answers and flag are captured before the overwrite so the
            // change checks below can compare against them.
            var previousAnswer = this.Model.Answer;
            var previousMultipleAnswers = this.Model.GetMultiAnswers();
            var previousFlag = this.Model.Flag;
            this.Model.Answer = answer;
            this.SetLocationData();

            // Invisible rather than Gone, so the indicator keeps its space in the layout.
            this.LayoutCompleted.Visibility = this.Model.IsComplete() ? ViewStates.Visible : ViewStates.Invisible;

            try
            {
                // The flag and save commands are started together and awaited as a pair.
                var flagAction = this.mediator.ExecuteAsync(new SetSliderFlagCommand(this.Model));
                var saveAction = this.mediator.ExecuteAsync(new Core.Features.Questions.SaveQuestionCommand(this.Model));
                await Task.WhenAll(flagAction, saveAction);

                var flagChanged = this.Model.Flag != previousFlag;
                // A reload happens when the flag changed, the question has dependents, or it is
                // forced; noReload suppresses it in every case.
                if (flagChanged || this.Model.DependentQuestions.Any() || forceReload == true)
                {
                    if (noReload != true)
                    {
                        // Additional questions reload by id; every other role sends the whole
                        // question.
                        if (this.Model.Role != QuestionRole.Additional)
                        {
                            var message = new ReloadQuestionsMessage
                            {
                                Question = this.Model,
                                IsAdditional = this.Model.Role == QuestionRole.Additional
                            };

                            this.Messenger.Publish(message);
                        }
                        else
                        {
                            this.Messenger.Publish(new ReloadAdditionalQuestionsMessage { Id = this.Model.Id });
                        }
                    }
                }

                // For multiple choice, an empty entry before or after the change (such as an empty
                // other value) triggers a progress update.
                if (this.Model.Type == QuestionType.MultipleChoice
                    && (this.Model.GetMultiAnswers().Any(x => string.IsNullOrEmpty(x)) ||
                    previousMultipleAnswers.Any(x => string.IsNullOrEmpty(x))))
                {
                    this.Messenger.Publish<UpdateProgressMessage>();
                }


                // Progress is also updated when the answer goes from empty to filled or back, has
                // dependents, or is forced. Both checks can publish in the same call.
                if (string.IsNullOrEmpty(previousAnswer) || string.IsNullOrEmpty(answer) || this.Model.DependentQuestions.Any() || forceReload == true)
                {
                    this.Messenger.Publish<UpdateProgressMessage>();
                }

                if (this.Model.Role == QuestionRole.GeneralInfo)
                {
                    this.Messenger.Publish<GeneralInfoChangedMessage>();
                }
            }
            catch (Exception ex)
            {
                App.Logger.LogError($"SetAnswer: {ex.ToString()}");
            }
        }

        protected abstract void InitializeView();

        /// <summary>
        /// Returns an empty array for a null answer. Because StringSplitOptions.None keeps empty
        /// entries, "##||##A" gives ["", "A"].
        /// </summary>
        protected string[] GetMultiAnswers()
        {
            if (this.Model.Answer == null)
            {
                return new string[] { };
            }

            return this.Model.Answer.Split(new[] { "##||##" }, StringSplitOptions.None);
        }

        /// <summary>
        /// Stamps the answer with the latest known location, and converts it to imperial units when
        /// the question asks for them; a null location stays null.
        /// </summary>
        private void SetLocationData()
        {
            this.Model.AnswerLocation = App.LocationManager.LatestLocation;

            if (this.Model.AnswerLocation != null && this.Model.LocationMeasurementUnit == LocationMeasurementUnit.Imperial)
            {
                this.Model.AnswerLocation.SetUnitType(LocationMeasurementUnit.Imperial);
            }

        }
    }
}
