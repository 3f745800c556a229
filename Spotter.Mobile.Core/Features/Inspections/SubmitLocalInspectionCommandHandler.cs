/*
 * Marks a local inspection as submitted, stamping it with the latest location and UTC time.
 * Server-fed multiple choice options are then trimmed down to the chosen answer. The inspection is
 * saved and, when auto-sync is on, queued for upload. Trimming covers Info, inspection-level
 * additional questions and each category's questions, plus one level of their additional and
 * dependent questions.
 */
using Torvevik.Core.Common.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.Inspections;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Mediator;
using System.Linq.Expressions;
using Spotter.Common.Questions;

namespace Spotter.Mobile.Core.Features.Inspections
{
    public class SubmitLocalInspectionCommandHandler : ICommandHandler<SubmitLocalInspectionCommand>
	{
		private readonly IAsyncMediator mediator;
		private readonly IInspectionSyncManager syncManager;

        public SubmitLocalInspectionCommandHandler(IAsyncMediator mediator, IInspectionSyncManager syncManager)
        {
            this.syncManager = syncManager;
            this.mediator = mediator;
        }

		public CommandResultBase Execute(SubmitLocalInspectionCommand request)
		{
			request.Inspection.IsSubmitted = true;
			request.Inspection.SubmissionLocation = App.LocationManager.LatestLocation;
            request.Inspection.SubmittedDate = DateTime.UtcNow;

			// Any exception while trimming is logged and swallowed, so the save and upload still
			// happen with whatever options remain.
			try
			{
				CleanUpMultipleChoiceOptions(request.Inspection.Info.ToList());

				CleanUpMultipleChoiceOptions(request.Inspection.AdditionalQuestions.ToList());

				foreach(var category in request.Inspection.Categories.ToList())
					CleanUpMultipleChoiceOptions(category.Questions);
			}
			catch(Exception ex)
			{
				App.Logger.LogError("CleanUpMultipleChoiceOptions: " + ex);
			}
            
			// Wait blocks until the save finishes, so the save completes before the inspection is
			// queued for upload.
			mediator.ExecuteAsync(new SaveInspectionCommand(request.Inspection, true)).Wait();


            if (syncManager.IsAutoSyncEnabled)
            {
                syncManager.EnqueueUpload(request.Inspection);
            }

			return new CommandResultBase();
		}

		private void CleanUpMultipleChoiceOptions(List<Question> Questions)
		{
			// The ToList copies hold the same Question objects, so the changes reach the
			// inspection.
			foreach(var question in Questions.ToList())
			{
				SaveSingleMultipleChoiceOption(question);

				foreach(var aq in question.AdditionalQuestions.ToList())
					SaveSingleMultipleChoiceOption(aq);

				foreach(var dq in question.DependentQuestions.ToList())
					SaveSingleMultipleChoiceOption(dq);
			}
		}

		private void SaveSingleMultipleChoiceOption(Question question)
		{
			// Only multiple choice questions with a non-empty options endpoint are trimmed; all
			// other questions keep their options.
			if(question.Type != QuestionType.MultipleChoice || string.IsNullOrEmpty(question.MultipleChoiceOptionsEndpointUrl))
				return;

			// An unanswered or not-applicable question is left with no options.
			if (question.Answer == null || question.IsNotApplicable)
			{
				question.MultipleChoiceOptions.Clear();
				return;
			}

			// With free text allowed, the answer may match no option, so a single option is
			// rebuilt from the answer.
			if(question.MultipleChoiceAllowTextEntry)
			{
				question.MultipleChoiceOptions.Clear();
				question.MultipleChoiceOptions.Add(CreateOption(question.Answer));
			}
			else
			{
				// Matching is on exact Text. For example, options Red and Blue with answer Blue
				// leave just the existing Blue option, while answer Green leaves one new Green
				// option.
				var foundOption = question.MultipleChoiceOptions.Where(x => x.Text == question.Answer).FirstOrDefault();

				question.MultipleChoiceOptions.Clear();
				if(foundOption != null)
					question.MultipleChoiceOptions.Add(foundOption);
				else
				{
					question.MultipleChoiceOptions.Add(CreateOption(question.Answer));
				}
			}
		}

		private MultipleChoiceOption CreateOption(string answer)
		{
			// New options use Id 0 and SortOrder 0 and are not defaults.
			return new MultipleChoiceOption()
			{
				Id = 0,
				Text = answer,
				IsDefault = false,
				SortOrder = 0
			};
		}
	}
}
