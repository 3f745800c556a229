/*
 * Checks the questionnaire screens of the site safety inspection: text answers and the text-area
 * popup, whether they survive an app restart, the searchable multi-select picker with its Other
 * text, moving between categories, and dependent questions that appear with their parent's answer.
 * The first test reuses one folder across two device starts so that the second start reads what
 * the first one saved. The other tests open the inspection in a fresh folder and check the
 * progress line and stored answers after each step.
 */
using System.Linq;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Mediator;
using Xunit;

namespace Spotter.Tests.Droid
{
    [Collection("Device")]
    public class QuestionnaireTests
    {
        /// <summary>
        /// Signs in and begins "Pier 9 check" from the Site Safety Check template, which opens it.
        /// </summary>
        private static Launcher.Device Begin(string folder = null)
        {
            return DeviceFixture.Begin(DeviceFixture.SignIn("alice@example.com", "harbour1", folder: folder), 0, "Pier 9 check");
        }

        [Fact]
        public void TextAnswersAndTheTextAreaPopupAreSavedAsGivenAndAreInPlaceAfterARestart()
        {
            var folder = DeviceFixture.NewFolder();
            using (var device = Begin(folder))
            {
                var screen = device.Screen();
                Assert.Contains("lblTitle  TextView  \"Pier 9 check\"\n  lblUser  TextView  \"Alice Admin\"\n", screen);
                Assert.Contains("lblCategory  TextView  \"General Info\"", screen);
                device.Run("type txtValue North Quay Ltd");
                device.Run("type txtValue#2 1 Harbour Road");
                // The first two General Info answers are mirrored in the header labels.
                Assert.Contains("lblGeneralOne  TextView  \"North Quay Ltd\"\n  lblGeneralTwo  TextView  \"1 Harbour Road\"\n", device.Screen());

                device.Run("tap btnNext");
                device.Run("tap txtValueTextArea");
                Assert.Contains("[dialog TextAreaPopupFragment]\n  lblHeader  TextView  \"Notes\"", device.Screen());
                device.Run("type txtText Loose boards near the gate.");
                device.Run("tap btnSave");
                Assert.Contains("txtValueTextArea  EditText  \"Loose boards near the gate.\"", device.Screen());
                device.Run("tap btnDashboard");
                // The dashboard lists the inspection as entry 1.
                Assert.Contains("1: Pier 9 check | ", device.Screen());
            }

            // Starting again on the same folder reloads everything the first session stored.
            using (var device = DeviceFixture.Start(folder))
            {
                device.Run("tap btnLater");
                device.Run("pick lstInspections 1");
                device.Run("pick lstCategories 1");
                var screen = device.Screen();
                // The category is now marked Complete, and the text-area answer is read back
                // unchanged.
                Assert.Contains("0: General Info | Complete\n    1: General\n", screen);
                Assert.Contains("txtValueTextArea  EditText  \"Loose boards near the gate.\"", screen);
            }
        }

        [Fact]
        public void ThePickerSearchesTheOptionsTakesSeveralAndTheOtherTextCompletesTheAnswer()
        {
            using (var device = Begin())
            {
                device.Run("pick lstCategories 2");
                device.Run("tap lblOption#2");
                // An upper-case search still finds "Exposed wiring", and the list shrinks to that
                // one option.
                device.Run("type txtSearch WIR");
                var screen = device.Screen();
                Assert.Contains("lblOption  TextView  \"Exposed wiring\"\n  btnDone", screen);
                device.Run("tap lblOption");
                // Clearing the search restores the full list, so "Other" is reached again as #3.
                device.Run("type txtSearch ");
                device.Run("tap lblOption#3");
                Assert.Contains("lblOption#2  TextView  \"Exposed wiring\"  selected\n  lblOption#3  TextView  \"Other\"  selected\n", device.Screen());
                device.Run("tap btnDone");

                screen = device.Screen();
                // With Other selected but no text entered, the answer is flagged but not yet
                // complete.
                Assert.Contains("lblFlag#2  TextView  \"Flag: High\"\n  layoutCompleted#2  LinearLayout  hidden\n", screen);
                Assert.Contains("txtOther#2  EditText  hint \"Enter Other here...\"", screen);
                device.Run("type txtOther#2 Loose railings");
                Assert.Contains("layoutCompleted#2  LinearLayout\n", device.Screen());
                // The Other text is stored first, followed by the selected options, joined by
                // "##||##".
                Assert.Equal("Loose railings##||##Exposed wiring", App.CurrentInspection.Categories[1].Questions[1].Answer);
            }
        }

        [Fact]
        public void NextAndPreviousMoveThroughTheCategoriesAndStopAtEitherEnd()
        {
            using (var device = Begin())
            {
                // Previous is disabled on the first category.
                Assert.Contains("btnPrevious  Button  \"Previous\"  disabled\n  btnNext  Button  \"Next\"\n", device.Screen());
                device.Run("tap btnNext");
                device.Run("tap btnNext");
                var screen = device.Screen();
                Assert.Contains("lblCategory  TextView  \"Hazards\"", screen);
                // Two Next taps reach the last category, "Hazards", where Next is disabled.
                Assert.Contains("btnPrevious  Button  \"Previous\"\n  btnNext  Button  \"Next\"  disabled\n", screen);
                device.Run("tap btnPrevious");
                Assert.Contains("lblCategory  TextView  \"General\"", device.Screen());
            }
        }

        [Fact]
        public void ADependentQuestionShowsOnlyWhileItsParentsAnswerEnablesItAndTheProgressCountsIt()
        {
            using (var device = Begin())
            {
                device.Run("pick lstCategories 2");
                Assert.Contains("lblProgress  TextView  \"1 of 6 answered\"", device.Screen());
                device.Run("tap lblOption");
                device.Run("tap lblOption#3");
                var screen = device.Screen();
                // The third option shows "Walkways gritted", which raises the total from 6 to 7.
                Assert.Contains("lblProgress  TextView  \"1 of 7 answered\"", screen);
                Assert.Contains("lblQuestion#2  TextView  \"Walkways gritted\"", screen);

                device.Run("type txtValue Yes");
                Assert.Contains("lblProgress  TextView  \"2 of 7 answered\"", device.Screen());
                device.Run("tap lblOption");
                device.Run("tap lblOption#2");
                screen = device.Screen();
                Assert.DoesNotContain("Walkways gritted", screen);
                // Switching to the second option hides the dependent, and its answer drops out of
                // both counts.
                Assert.Contains("lblProgress  TextView  \"1 of 6 answered\"", screen);
            }
        }
    }
}
