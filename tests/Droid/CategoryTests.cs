/*
 * Device-level tests of the category screen of a questionnaire, run in the "Device" collection.
 * Each test drives a device through text commands (tap, type, pick) and checks the text dump that
 * Screen returns. Every test signs in and begins an inspection whose categories are Loading Bay
 * and Cold Store, then works the category list and its buttons. Some tests also read the stored
 * inspection through the mediator from App. The restart tests pass one folder to both Begin and
 * DeviceFixture.Start so that the second launch reads what the first one stored.
 */
using System.Linq;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Mediator;
using Xunit;

namespace Spotter.Tests.Droid
{
    [Collection("Device")]
    public class CategoryTests
    {
        /// <summary>
        /// Signs in and begins "Dock 3 audit" from the Warehouse Audit template (Loading Bay allows
        /// duplicates, Cold Store is optional), which opens it.
        /// </summary>
        private static Launcher.Device Begin(string folder = null)
        {
            // A null folder lets DeviceFixture choose where to store data. Passing a folder lets a
            // later Start reopen the same stored data.
            return DeviceFixture.Begin(DeviceFixture.SignIn("alice@example.com", "harbour1", folder: folder), 1, "Dock 3 audit");
        }

        /// <summary>
        /// Single throws unless the store holds exactly one inspection, so this only works while
        /// the begun inspection is the only one.
        /// </summary>
        private static Inspection Stored() => App.Resolve<IAsyncMediator>().Request(new GetInspectionsQuery()).Single();

        [Fact]
        public void RenameRefusesAnEmptyNameAndSavesTheNewOneToTheHeaderAndList()
        {
            using (var device = Begin())
            {
                device.Run("tap btnRename");
                // The rename dialog opens filled with the current category name.
                Assert.Contains("[dialog EditNameFragment]\n  txtName  EditText  \"Loading Bay\"", device.Screen());
                device.Run("type txtName ");
                device.Run("tap btnSave");
                Assert.Contains("Name cannot be empty! Please specify a name and try again.", device.Screen());
                // CancelButton dismisses only the error. The rename dialog stays open, so typing
                // continues in txtName.
                device.Run("tap CancelButton");
                device.Run("type txtName Loading Bay North");
                device.Run("tap btnSave");

                var screen = device.Screen();
                // The new name appears in the list row at index 0 and in the header label, and the
                // stored category carries it too.
                Assert.Contains("0: Loading Bay North\n    1: Cold Store\n  lblCategory  TextView  \"Loading Bay North\"", screen);
                Assert.DoesNotContain("[dialog", screen);
                Assert.Equal("Loading Bay North", Stored().Categories[0].Name);
            }
        }

        [Fact]
        public void DuplicateShowsACopyWithEmptyAnswersRightAfterTheOriginal()
        {
            using (var device = Begin())
            {
                // Answering the number question completes the original Loading Bay, which then
                // shows "| Complete" in the list.
                device.Run("type txtValue 3");
                device.Run("tap btnDuplicate");
                var screen = device.Screen();
                // The copy is inserted at index 1, before Cold Store, and becomes the selected
                // category, so its empty number field shows only the hint.
                Assert.Contains("0: Loading Bay | Complete\n    1: Loading Bay\n    2: Cold Store\n  lblCategory  TextView  \"Loading Bay\"", screen);
                Assert.Contains("txtValue  EditText  hint \"Enter number...\"", screen);
                // Six questions over three categories of two each. Three are answered: both of the
                // original's and one of the copy's.
                Assert.Contains("lblProgress  TextView  \"3 of 6 answered\"", screen);
            }
        }

        [Fact]
        public void DeleteAsksFirstAndOnYesRemovesTheCategoryAndShowsTheOneBefore()
        {
            using (var device = Begin())
            {
                // Cold Store is at index 1. Before the delete, Loading Bay has 1 of its 2
                // questions answered.
                device.Run("pick lstCategories 1");
                device.Run("tap btnDelete");
                Assert.Contains("MessageLabel  TextView  \"Delete the category \"Cold Store\" and its answers?\"", device.Screen());
                // Cancelling the confirmation leaves both rows in place.
                device.Run("tap CancelButton");
                Assert.Contains("2 rows", device.Screen());

                device.Run("tap btnDelete");
                // ModalButton confirms the delete, and the category before Cold Store becomes the
                // shown one.
                device.Run("tap ModalButton");
                var screen = device.Screen();
                Assert.Contains("lstCategories  ListView  1 rows\n    0: Loading Bay\n  lblCategory  TextView  \"Loading Bay\"", screen);
                // Only Loading Bay's two questions are left, and one of them is answered.
                Assert.Contains("lblProgress  TextView  \"1 of 2 answered\"", screen);
                Assert.Equal(new[] { "Loading Bay" }, Stored().Categories.Select(x => x.Name));
            }
        }

        [Fact]
        public void NotApplicableMarksTheWholeCategoryComplete()
        {
            using (var device = Begin())
            {
                device.Run("pick lstCategories 1");
                device.Run("tap btnNotApplicable");
                var screen = device.Screen();
                // Progress goes from 1 of 4 to 3 of 4, because Cold Store's two questions now
                // count as answered.
                Assert.Contains("lblProgress  TextView  \"3 of 4 answered\"", screen);
                Assert.Contains("1: Cold Store | Complete\n", screen);
                Assert.Contains("btnNotApplicable  Button  \"N/A\"  selected\n", screen);
            }
        }

        [Fact]
        public void RenamingTheInspectionChangesTheTitleAndTheDashboardShowsIt()
        {
            using (var device = Begin())
            {
                device.Run("tap btnEditName");
                device.Run("type txtName Dock 3 audit (east)");
                device.Run("tap btnSave");
                Assert.Contains("lblTitle  TextView  \"Dock 3 audit (east)\"", device.Screen());
                device.Run("tap btnDashboard");
                // The dashboard row at index 1 carries the new inspection name.
                Assert.Contains("1: Dock 3 audit (east) | ", device.Screen());
            }
        }

        [Fact]
        public void EachCopyGoesRightAfterTheCategoryCopiedLeavesTheOriginalsAnswersAndIsStoredSo()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = Begin(folder))
            {
                // The original ends up with "3" and "Faulty".
                device.Run("type txtValue 3");
                device.Run("tap lblOption");
                device.Run("tap lblOption#2");
                // The first copy is inserted at index 1 and selected, so the "4" typed next goes
                // into that copy.
                device.Run("tap btnDuplicate");
                device.Run("type txtValue 4");
                device.Run("pick lstCategories 0");
                // Duplicating the original again inserts the new copy at index 1 and pushes the
                // first copy to index 2.
                device.Run("tap btnDuplicate");

                var stored = Stored();
                // The stored order is the original, the new copy, the first copy, then Cold Store.
                // Neither copy keeps the original's answers.
                Assert.Equal(new[] { "3", null, "4", null }, stored.Categories.Select(x => x.Questions[0].Answer));
                Assert.Equal(new[] { "Faulty", "Working", "Working", null }, stored.Categories.Select(x => x.Questions[1].Answer));
                Assert.Equal(new[] { false, true, true, false }, stored.Categories.Select(x => x.IsDuplicate));
            }

            using (var device = DeviceFixture.Start(folder))
            {
                device.Run("tap btnLater");
                device.Run("pick lstInspections 1");
                // After the restart the same order is listed, with "Complete" only on the original
                // and on the answered first copy.
                Assert.Contains("0: Loading Bay | Complete\n    1: Loading Bay\n    2: Loading Bay | Complete\n    3: Cold Store\n", device.Screen());
            }
        }

        [Fact]
        public void OnlyADuplicateOrAnOptionalCategoryMayBeDeletedAndOnlyAnOptionalOneMarkedNotApplicable()
        {
            using (var device = Begin())
            {
                // Loading Bay is neither a copy nor optional, so Delete and N/A are hidden.
                Assert.Contains("btnRename  Button  \"Rename\"\n  btnDuplicate  Button  \"Duplicate\"\n  btnDelete  Button  \"Delete\"  hidden\n  btnNotApplicable  Button  \"N/A\"  hidden\n", device.Screen());
                device.Run("tap btnDuplicate");
                // The selected copy can be deleted but still not marked N/A.
                Assert.Contains("btnRename  Button  \"Rename\"\n  btnDuplicate  Button  \"Duplicate\"\n  btnDelete  Button  \"Delete\"\n  btnNotApplicable  Button  \"N/A\"  hidden\n", device.Screen());
                device.Run("pick lstCategories 2");
                // Cold Store at index 2 is optional, so Delete and N/A show while Duplicate is
                // hidden.
                Assert.Contains("btnRename  Button  \"Rename\"\n  btnDuplicate  Button  \"Duplicate\"  hidden\n  btnDelete  Button  \"Delete\"\n  btnNotApplicable  Button  \"N/A\"\n", device.Screen());
            }
        }

        [Fact]
        public void NotApplicableCountsEveryQuestionOnceAndUndoingItKeepsTheAnswersAfterARestart()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = Begin(folder))
            {
                device.Run("pick lstCategories 1");
                // Of Cold Store's two questions, only the typed number is answered.
                device.Run("type txtValue 4");
                Assert.Contains("lblProgress  TextView  \"2 of 4 answered\"", device.Screen());
                device.Run("tap btnNotApplicable");
                // N/A lifts the count to 3 of 4, not 4 of 4. The question already answered is
                // counted once, not again.
                Assert.Contains("lblProgress  TextView  \"3 of 4 answered\"", device.Screen());
                Assert.True(Stored().Categories[1].IsNotApplicable);
            }

            using (var device = DeviceFixture.Start(folder))
            {
                device.Run("tap btnLater");
                device.Run("pick lstInspections 1");
                device.Run("pick lstCategories 1");
                // The N/A state survives the restart.
                Assert.Contains("btnNotApplicable  Button  \"N/A\"  selected\n", device.Screen());
                device.Run("tap btnNotApplicable");
                var screen = device.Screen();
                // Undoing N/A drops the count back to 2 of 4 and the "Complete" mark. The typed
                // "4" is still there.
                Assert.Contains("lblProgress  TextView  \"2 of 4 answered\"", screen);
                Assert.Contains("1: Cold Store\n", screen);
                Assert.Contains("txtValue  EditText  \"4\"", screen);
                Assert.False(Stored().Categories[1].IsNotApplicable);
            }
        }
    }
}
