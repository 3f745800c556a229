/*
 * Helpers over the inspection tree of info fields, categories, questions and their dependent and
 * additional questions. AllMedia flattens media from that tree and feeds ToInspectionSync, which
 * turns an inspection into a queued sync entry whose progress total counts unsynced media plus
 * submit and routing steps. Other members read the first info answers, decide read-only state and
 * build the delete prompt. ResetIds zeroes identifiers across the tree, using ResetQuestionIds for
 * category questions.
 */
using System.Collections.Generic;
using System.Linq;
using Spotter.Common.Inspections;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Features.QuestionMedia;

namespace Spotter.Mobile.Core.Extensions
{
    public static class InspectionExtensions
    {
        public static bool IsReadOnly(this Inspection inspection)
        {
            return inspection.IsRouted || inspection.IsSubmitted;
        }

        public static List<QuestionMedia> AllMedia(this Inspection inspection)
        {
            var infoMedia = inspection.Info.SelectMany(x => x.Media);
            // Only one level of dependent and additional questions below each category question is
            // visited; the question list is materialized once so the three media queries below
            // don't repeat the category flattening.
            var questions = inspection.Categories.SelectMany(x => x.Questions).ToList();
            var mediaForQuestions = questions.SelectMany(x => x.Media);
            var mediaForDependentQuestions = questions.SelectMany(x => x.DependentQuestions).SelectMany(x => x.Media);
            var mediaForAdditionalQuestions = questions.SelectMany(x => x.AdditionalQuestions).SelectMany(x => x.Media);
            var all = infoMedia.Concat(mediaForQuestions).Concat(mediaForDependentQuestions).Concat(mediaForAdditionalQuestions);
            return all.ToList();
        }

        /// <summary>
        /// Returns the answer of the first info entry, or an empty string when Info is empty;
        /// SecondField does the same for the second entry.
        /// </summary>
        public static string FirstField(this Inspection inspection)
        {
            var field = inspection.Info.FirstOrDefault();
            return field == null ? string.Empty : field.Answer;
        }

        public static string SecondField(this Inspection inspection)
        {
            var field = inspection.Info.Skip(1).FirstOrDefault();
            return field == null ? string.Empty : field.Answer;
        }


        public static InspectionSync ToInspectionSync(this Inspection inspection, SyncItem item, SyncDirection syncDirection)
        {
            var inspectionSync = new InspectionSync
            {
                Inspection = inspection,
                SyncItem = item,
                SyncState = SyncState.Queued,
                SyncDirection = syncDirection,
                SyncingTitle = string.Format("{0}\"{1}\"", item == SyncItem.Report ? "PDF for " : string.Empty, inspection.Name)
            };

            // needsSubmit is true for an on-device inspection whose State is anything but None,
            // and such inspections get no extra step in the total below.
            var needsSubmit = inspection.State != InspectionState.None && inspection.InspectionOnDevice;
            // A report counts as one step. Otherwise, 3 unsynced media with needsSubmit false on
            // an upload of an unrouted inspection gives 3 + 1 + 1 = 5.
            var total = item != SyncItem.Report
                ? inspection.AllMedia().Count(x => !x.IsSynced) + (needsSubmit ? 0 : 1) + (syncDirection == SyncDirection.Upload && !inspection.IsRouted ? 1 : 0)
                : 1;

            // The total goes only to the side matching the sync direction; the other side stays 0.
            inspectionSync.SyncProgress = new SyncProgress
            {
                DownloadTotal = syncDirection == SyncDirection.Download ? total : 0,
                UploadTotal = syncDirection == SyncDirection.Upload ? total : 0
            };
            return inspectionSync;
        }

        public static string GetDeleteMessage(this Inspection inspection)
        {
            var message = "Are you sure you want to delete the local data for this form?";

            // Any state other than Submitted (a downloaded one) or Completed (an uploaded one) warns
            // that unsynced changes will be lost.
            if (inspection.State != InspectionState.Submitted && inspection.State != InspectionState.Completed)
            {
                message += " It has not been synced and all changes will be lost.";
            }

            return message;
        }

        /// <summary>
        /// Zeroes inspection, category, group and question Ids; info entries and inspection-level
        /// additional questions only get Id cleared, while category questions and their direct
        /// additional and dependent questions also lose their parent, category, inspection and
        /// answerer links through ResetQuestionIds.
        /// </summary>
        public static void ResetIds(this Inspection inspection)
        {
            inspection.Id = 0;

            foreach (var question in inspection.AdditionalQuestions)
            {
                question.Id = 0;
            }

            foreach (var question in inspection.Info)
            {
                question.Id = 0;
            }

            foreach (var category in inspection.Categories)
            {
                category.Id = 0;
                foreach (var group in category.QuestionGroups)
                {
                    group.Id = 0;
                }

                foreach (var question in category.Questions)
                {
                    ResetQuestionIds(question);

                    foreach (var additionalQuestion in question.AdditionalQuestions)
                    {
                        ResetQuestionIds(additionalQuestion);
                    }
                    foreach (var dependentQuestion in question.DependentQuestions)
                    {
                        ResetQuestionIds(dependentQuestion);
                    }
                }
            }
        }

        private static void ResetQuestionIds(Question question)
        {
            question.Id = 0;
            question.AdditionalParentId = null;
            question.AnsweredById = null;
            question.CategoryId = null;
            question.DependentParentId = null;
            question.InspectionId = null;
        }
    }
}
