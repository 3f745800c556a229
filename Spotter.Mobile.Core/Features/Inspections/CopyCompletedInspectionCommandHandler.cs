/*
 * Creates a fresh local inspection from a completed one, but only when the source allows it. The
 * source is mapped into a new object and given new identifiers, timestamps, location and a New
 * state. Each question then gains any inspection-level additional questions it lacks. When the
 * source requires acceptance, its questions are flagged for it. Every media file is copied through
 * the injected media handler and its path rewritten. The copy is then saved as an InspectionBlob
 * under the current user and returned.
 */
using AutoMapper;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Data;
using System;
using System.Linq;
using Spotter.Mobile.Core.Extensions;
using System.Collections.Generic;
using Spotter.Mobile.Core.Features.QuestionMedia;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Core.Features.Inspections
{
    public class CopyCompletedInspectionCommandHandler : ICommandHandler<CopyCompletedInspectionCommand, Inspection>
	{
        private readonly IDbContext context;
        private readonly ICommandHandler<CopyQuestionMediaToLocalDirectoryCommand, string> copyMediaHandler;

        public CopyCompletedInspectionCommandHandler(IDbContext context, ICommandHandler<CopyQuestionMediaToLocalDirectoryCommand, string> copyMediaHandler)
        {
            this.copyMediaHandler = copyMediaHandler;
            this.context = context;
        }

        public CommandResultBase<Inspection> Execute(CopyCompletedInspectionCommand request)
        {
 			// A source without AllowCompletedCopies yields an error result keyed to
 			// InspectionToCopy, and nothing is mapped or saved.
 			if(!request.InspectionToCopy.AllowCompletedCopies)
                return request.HasError("InspectionToCopy", "This inspection does not allow copying", null).ConvertTo<Inspection>();

            var newInspection = Mapper.Map<Inspection>(request.InspectionToCopy);
            newInspection.Name = request.NewName;
            // Created and Modified get the same instant, so the copy starts out unmodified.
            newInspection.Created = newInspection.Modified = DateTime.UtcNow;
            // LocalId and InspectionGuid are both new, so the copy never matches the source on
            // those keys. LocalId also becomes the saved blob's InspectionId.
            newInspection.LocalId = Guid.NewGuid().ToString();
            newInspection.CreationLocation = App.LocationManager.LatestLocation;
            newInspection.State = Spotter.Common.Inspections.InspectionState.New;
            newInspection.IsSubmitted = false;
            newInspection.InspectionGuid = Guid.NewGuid().ToString();

            //Add copies of the inspection's AdditionalQuestions that each question does not have yet
            foreach (var category in newInspection.Categories)
            {
                foreach (var question in category.Questions)
                {
                    // Matching is by Slug. If the inspection holds additional questions a and b
                    // and this question already has b, only a mapped copy of a is added.
                    var additionalQuestions = newInspection.AdditionalQuestions.Where(x => question.AdditionalQuestions.All(z => z.Slug != x.Slug)).ToList();
                    question.AdditionalQuestions.AddRange(Mapper.Map<List<Question>>(additionalQuestions));
                }
            }

            //Wrangle some of the submission options depending on the inspection settings
            if (request.InspectionToCopy.RequireCopiedAcceptance)
            {
                var allQuestions = newInspection
					.Categories
					.SelectMany(x => x.Questions)
					.ToList();
                
				var nestedQuestions = allQuestions
					.SelectMany(x => x.DependentQuestions)
					.ToList();
					
				// Only Info, category questions and one level of their DependentQuestions are
				// flagged. Additional questions are not part of this list.
				var totalQuestions = newInspection
					.Info
					.Concat(allQuestions)
					.Concat(nestedQuestions).ToList();
					
				foreach (var question in totalQuestions)
                {
                    question.NeedsAcceptance = true;
				}
            }

            //Copy media files
            foreach (var mediaItem in newInspection.AllMedia())
            {
                var newFilePathCommand = new CopyQuestionMediaToLocalDirectoryCommand()
                {
                    FilePath = mediaItem.FilePath,
                    IsRelative = true
                };
                // The returned path replaces the old one, so the copy points at its own file
                // rather than the source's.
                mediaItem.FilePath = copyMediaHandler.Execute(newFilePathCommand).Result;
            }

            // ResetIds runs after media paths are rewritten and before the save.
            newInspection.ResetIds();

            context.Save(new InspectionBlob
            {
                InspectionId = newInspection.LocalId,
                Inspection = newInspection,
                UserId = App.UserId
            });

            return newInspection.AsResult();
        }
    }
}
