/*
 * Tests inspection features in the core through the async mediator of the shared CoreFixture. They
 * cover saving inspections, the dashboard's local query and grouping, the status counts, and the
 * defaults filled into new questions. All tests share one database, so each dashboard test gives
 * its inspection names a prefix ("Dash", "Range") and searches on it to see only its own rows.
 * Mediator requests hand their result to a callback, which the helpers capture into a local
 * variable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Spotter.Common.Inspections;
using Spotter.Common.Questions;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Components;
using Spotter.Mobile.Core.Features.Dashboard;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Questions;
using Spotter.Mobile.Core.Mediator;
using Xunit;
using SaveInspectionCommand = Spotter.Mobile.Core.Features.Inspections.SaveInspectionCommand;

namespace Spotter.Tests.Core
{
    [Collection("Core")]
    public class InspectionTests
    {
        private readonly IAsyncMediator mediator;

        public InspectionTests(CoreFixture fixture)
        {
            // Each test class instance takes the mediator from the fixture shared across the
            // collection.
            mediator = fixture.Mediator;
        }

        /// <summary>
        /// Each save gets a fresh GUID as LocalId and the current UTC time as Modified. The
        /// optional action runs before saving so a test can override any field, including Modified.
        /// </summary>
        private async Task Save(string name, Action<Inspection> set = null)
        {
            var inspection = new Inspection { LocalId = Guid.NewGuid().ToString(), Name = name, Modified = DateTime.UtcNow };
            set?.Invoke(inspection);
            await mediator.ExecuteAsync(new SaveInspectionCommand(inspection));
        }

        /// <summary>
        /// The query hands its result to the callback, which assigns rows. If the callback never
        /// runs, the method returns null.
        /// </summary>
        private async Task<List<InspectionViewModel>> Local(string search, string vault = "", DateTime? from = null, DateTime? to = null)
        {
            List<InspectionViewModel> rows = null;
            // DateRange is a pair of nullable dates, and null leaves that bound open. The vault is
            // passed as a string id.
            await mediator.RequestAsync(new GetDashboardLocalInspectionsQuery { SearchTerm = search, PEVault_PEId = vault, DateRange = Tuple.Create(from, to) }, r => rows = r);
            return rows;
        }

        /// <summary>
        /// Every inspection except the last one is saved through SaveInspectionCommand, which
        /// stores it for the signed-in user 7.
        /// </summary>
        [Fact]
        public async Task DashboardGroupsTheUsersInspectionsInFixedSectionOrderNewestFirst()
        {
            var now = DateTime.UtcNow;
            await Save("Dash older draft", x => x.Modified = now.AddDays(-2));
            await Save("Dash newer draft", x => x.Modified = now.AddDays(-1));
            await Save("Dash submitted", x => x.IsSubmitted = true);
            await Save("Dash completed", x => { x.IsSubmitted = true; x.State = InspectionState.Completed; });
            await Save("Dash remediation", x => { x.IsSubmitted = true; x.State = InspectionState.Remediation; });
            // RoutingInformation points at another user (3), which places this inspection under
            // "En Route". An inspection with HasRoutes and assigned to user 7 lands in "Routed to
            // Me".
            await Save("Dash routed away", x => x.RoutingInformation = new RouteOnlyInspectionCommand { ToUserId = 3, Note = "over to you" });
            await Save("Dash routed here", x => { x.HasRoutes = true; x.AssignedToUserId = 7; });
            var otherUsers = new Inspection { LocalId = Guid.NewGuid().ToString(), Name = "Dash of another user" };
            // Written straight as a blob owned by user 8. Its name matches the "DASH" search, yet
            // it appears in no group, which shows the local query returns only the current user's
            // inspections.
            await mediator.ExecuteAsync(new SaveInspectionBlobCommand(new InspectionBlob { InspectionId = otherUsers.LocalId, UserId = 8, Inspection = otherUsers }));

            List<ListViewGroup<InspectionViewModel>> groups = null;
            // The search term is upper case while the names start with "Dash", so the match is
            // case-insensitive.
            await mediator.RequestAsync(new GetInspectionViewModelGroupsQuery { ViewModels = await Local("DASH") }, g => groups = g);

            // All five headers appear in this fixed order. Drafts land in "In Progress", submitted
            // ones with no state in "Submitted", and Completed and Remediation in "Synced".
            Assert.Equal(new[] { "En Route", "Routed to Me", "In Progress", "Submitted", "Synced" }, groups.Select(x => x.Header));
            Assert.Equal(new[] { "Dash routed away" }, groups[0].Items.Select(x => x.Item.Name));
            Assert.Equal(new[] { "Dash routed here" }, groups[1].Items.Select(x => x.Item.Name));
            // The draft modified a day ago comes before the one modified two days ago, so newest
            // comes first.
            Assert.Equal(new[] { "Dash newer draft", "Dash older draft" }, groups[2].Items.Select(x => x.Item.Name));
            Assert.Equal(new[] { "Dash submitted" }, groups[3].Items.Select(x => x.Item.Name));
            // The order inside "Synced" is not checked, so both sides are sorted by name.
            Assert.Equal(new[] { "Dash completed", "Dash remediation" }, groups[4].Items.Select(x => x.Item.Name).OrderBy(x => x));
            Assert.Equal("over to you", groups[0].Items[0].Item.RoutingInformation.Note);
        }

        [Fact]
        public async Task DashboardFiltersByVaultAndWholeDaysOfTheSubmittedElseModifiedDate()
        {
            // A fixed midnight in UTC, so day boundaries in the trace below are exact.
            var day = new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc);
            await Save("Range modified in", x => x.Modified = day.AddHours(1));
            await Save("Range submitted in", x => { x.Modified = day.AddDays(-30); x.SubmittedDate = day.AddDays(1).AddHours(23); });
            await Save("Range submitted after", x => { x.Modified = day; x.SubmittedDate = day.AddDays(2); });
            await Save("Range before", x => x.Modified = day.AddMinutes(-1));
            await Save("Range other vault", x => { x.Modified = day; x.PEVault_PEId = 12; });

            // A bound from day at 15:00 to day+1 at 00:00 still covers both whole days. "Range
            // modified in" (day 01:00) matches. "Range submitted in" matches through its submitted
            // date of day+1 23:00, even though it was modified 30 days earlier. "Range submitted
            // after" is excluded by its submitted date of day+2, even though its modified date
            // falls inside the range. "Range before" at day-1 23:59 falls outside.
            var inRange = await Local("range", "", day.AddHours(15), day.AddDays(1));
            // Asking for vault "12" returns only the inspection saved with PEVault_PEId 12. The
            // same row is missing from inRange even though its modified date is inside the range.
            var vault = await Local("range", "12");

            Assert.Equal(new[] { "Range modified in", "Range submitted in" }, inRange.Select(x => x.Item.Name).OrderBy(x => x));
            Assert.Equal(new[] { "Range other vault" }, vault.Select(x => x.Item.Name));
        }

        /// <summary>
        /// The Yes/No labels are set to "Yes" and "No" so the answers "Yes" and "No" used below
        /// match a label.
        /// </summary>
        private static Question Answered(QuestionType type, string answer, Action<Question> set = null)
        {
            var question = new Question { Type = type, Answer = answer, YesNoYesLabel = "Yes", YesNoNoLabel = "No" };
            set?.Invoke(question);
            return question;
        }

        /// <summary>
        /// Traces the counts. Info has 2 questions with 1 answered. In Checks, the YesNo question
        /// answered "Yes" enables yesDependent but not the dependent that needs "No". The slider at
        /// 2.5 enables its dependent with a range of 2 to 3. Skipped is not applicable, so its 2
        /// unanswered questions count as answered.
        /// </summary>
        [Fact]
        public async Task StatusCountsEnabledDependentsAndNotApplicableCategories()
        {
            var openInfo = Answered(QuestionType.Text, null);
            var yesDependent = Answered(QuestionType.Text, null, x => x.YesNoDependentIsYes = true);
            var checks = new Category { Name = "Checks" };
            checks.Questions.Add(Answered(QuestionType.YesNo, "Yes", x => x.DependentQuestions.AddRange(new[] { yesDependent, Answered(QuestionType.Text, null, y => y.YesNoDependentIsYes = false) })));
            checks.Questions.Add(Answered(QuestionType.Slider, "2.5", x => x.DependentQuestions.Add(Answered(QuestionType.Text, "ok", y => { y.SliderDependentMinValue = 2; y.SliderDependentMaxValue = 3; }))));
            var skipped = new Category { Name = "Skipped", IsNotApplicable = true };
            skipped.Questions.AddRange(new[] { Answered(QuestionType.Text, null), Answered(QuestionType.Text, null) });
            var inspection = new Inspection { Categories = { checks, skipped }, Info = { Answered(QuestionType.Text, "Site A"), openInfo } };

            InspectionStatus status = null;
            await mediator.RequestAsync(new GetInspectionStatusQuery(inspection), s => status = s);

            // Total is 2 info + 1 YesNo + 1 enabled yes-dependent + 1 slider + 1 slider dependent
            // + 2 skipped = 8. The disabled dependent is not counted.
            Assert.Equal(8, status.TotalQuestions);
            // Answered is "Site A" + "Yes" + "2.5" + "ok" + the 2 not-applicable questions = 6.
            Assert.Equal(6, status.TotalAnswered);
            Assert.Equal(new[] { "Skipped" }, status.CompleteCategories.Select(x => x.Name));
            Assert.False(status.InspectionComplete);

            openInfo.Answer = "North gate";
            yesDependent.Answer = "Fixed";
            await mediator.RequestAsync(new GetInspectionStatusQuery(inspection), s => status = s);

            Assert.Equal(8, status.TotalAnswered);
            // Once every question is answered, the info section is listed last as an entry with a
            // null Name and IsInfo set.
            Assert.Equal(new[] { "Checks", "Skipped", null }, status.CompleteCategories.Select(x => x.Name));
            Assert.True(status.CompleteCategories.Last().IsInfo);
            Assert.True(status.InspectionComplete);
        }

        [Fact]
        public async Task NewQuestionsTakeTheirDefaultAnswersAndTheFlagOfTheAnswer()
        {
            // The old answer "old" is replaced because ResetAnswers is set. Both defaults, A and
            // B, are joined with "##||##", and the flag taken is High from B rather than Low from
            // A.
            var choice = Answered(QuestionType.MultipleChoice, "old", x => x.MultipleChoiceOptions.AddRange(new[]
            {
                new MultipleChoiceOption { Text = "A", IsDefault = true, Flag = Flag.Low },
                new MultipleChoiceOption { Text = "B", IsDefault = true, Flag = Flag.High },
                new MultipleChoiceOption { Text = "C", Flag = Flag.Medium }
            }));
            // When both default-to-yes and default-to-no are set, "Yes" wins and takes the yes
            // flag, Medium.
            var yesNo = Answered(QuestionType.Checkbox, "No", x => { x.YesNoDefaultToYes = true; x.YesNoDefaultToNo = true; x.YesNoYesFlag = Flag.Medium; x.YesNoNoFlag = Flag.High; });
            // Saved without ResetAnswers, so the existing "No" stays despite the yes default and
            // takes the no flag, High.
            var kept = Answered(QuestionType.YesNo, "No", x => { x.YesNoDefaultToYes = true; x.YesNoNoFlag = Flag.High; });
            // Also saved without a reset. The answer 7.5 falls in the 5 to 10 band, so the flag is
            // High.
            var slider = Answered(QuestionType.Slider, "7.5", x => x.SliderFlags.AddRange(new[]
            {
                new SliderFlag { MinValue = 0, MaxValue = 5, Flag = Flag.Low },
                new SliderFlag { MinValue = 5, MaxValue = 10, Flag = Flag.High }
            }));
            // With the reset, the default 7.5 replaces "1". The expected text is built with
            // ToString so it follows the current culture's decimal separator.
            var sliderDefault = Answered(QuestionType.Slider, "1", x => { x.SliderDefaultValue = 7.5; x.SliderFlags.Add(new SliderFlag { MinValue = 5, MaxValue = 10, Flag = Flag.High }); });

            await mediator.ExecuteAsync(new SaveNewQuestionCommand(choice) { ResetAnswers = true });
            await mediator.ExecuteAsync(new SaveNewQuestionCommand(yesNo) { ResetAnswers = true });
            await mediator.ExecuteAsync(new SaveNewQuestionCommand(kept));
            await mediator.ExecuteAsync(new SaveNewQuestionCommand(slider));
            await mediator.ExecuteAsync(new SaveNewQuestionCommand(sliderDefault) { ResetAnswers = true });

            // AnsweredById comes out as 7, the user id seeded into storage by the fixture.
            Assert.Equal(("A##||##B", Flag.High, (int?)7), (choice.Answer, choice.Flag, choice.AnsweredById));
            Assert.Equal(("Yes", Flag.Medium), (yesNo.Answer, yesNo.Flag));
            Assert.Equal(("No", Flag.High), (kept.Answer, kept.Flag));
            Assert.Equal(("7.5", Flag.High), (slider.Answer, slider.Flag));
            Assert.Equal((7.5.ToString(), Flag.High, (int?)7), (sliderDefault.Answer, sliderDefault.Flag, sliderDefault.AnsweredById));
        }
    }
}
