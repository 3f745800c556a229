/*
 * Checks how each question type in the plant room inspection renders and records its answer:
 * yes/no and checkbox buttons, the slider, the date picker, location capture, acknowledgement,
 * additional questions, not-applicable marking, flags and dependent questions. Each test opens the
 * inspection on its first category, whose four questions sit at indexes 0 to 3. Some tests switch
 * to the second category with "pick lstCategories 1" to reach location, acknowledge and the
 * question with additional questions. Assertions compare the screen text with the answers stored
 * in App.CurrentInspection, and the progress line counts answered questions against the questions
 * that are currently visible.
 */
using System;
using Spotter.Mobile.Core;
using Xunit;

namespace Spotter.Tests.Droid
{
    [Collection("Device")]
    public class QuestionTypesTests
    {
        /// <summary>
        /// Signs in and begins "Boiler room" from the Plant Room Check template, which opens it on
        /// its Checks category (Pump running, Guard fitted, Vibration, Last service).
        /// </summary>
        private static Launcher.Device Begin()
        {
            return DeviceFixture.Begin(DeviceFixture.SignIn("alice@example.com", "harbour1"), 2, "Boiler room");
        }

        [Fact]
        public void YesNoAndCheckboxShowTheirLabelsStartOnTheDefaultAndMarkTheChoice()
        {
            using (var device = Begin())
            {
                var screen = device.Screen();
                // The yes/no question starts with Yes already selected as its default. The
                // checkbox shows its own labels, Fitted and Missing, with neither selected.
                Assert.Contains("btnYes  Button  \"Yes\"  selected\n  btnNo  Button  \"No\"\n", screen);
                Assert.Contains("btnYes#2  Button  \"Fitted\"\n  btnNo#2  Button  \"Missing\"\n", screen);

                device.Run("tap btnYes#2");
                device.Run("tap btnNo#2");
                // Tapping Yes and then No leaves only No selected, and the stored answer is the
                // label text "Missing".
                Assert.Contains("btnYes#2  Button  \"Fitted\"\n  btnNo#2  Button  \"Missing\"  selected\n", device.Screen());
                Assert.Equal("Missing", App.CurrentInspection.Categories[0].Questions[1].Answer);
            }
        }

        [Fact]
        public void TheSliderShowsTheValueOfItsPositionAndRemoveClearsIt()
        {
            using (var device = Begin())
            {
                // The slider has 20 positions and no value at first; Remove stays hidden until
                // there is a value.
                Assert.Contains("seekValue  SeekBar  0 of 20\n  lblValue  TextView  hint \"No value\"\n  btnRemove  Button  \"Remove\"  hidden\n", device.Screen());
                device.Run("type seekValue 3");
                // Position 3 reads 1.5, so the shown value is not the raw position.
                Assert.Contains("seekValue  SeekBar  3 of 20\n  lblValue  TextView  \"1.5\"\n  btnRemove  Button  \"Remove\"\n", device.Screen());

                device.Run("tap btnRemove");
                Assert.Contains("lblValue  TextView  hint \"No value\"\n  btnRemove  Button  \"Remove\"  hidden\n", device.Screen());
                // Remove clears the stored answer to null and hides itself again.
                Assert.Null(App.CurrentInspection.Categories[0].Questions[2].Answer);
            }
        }

        [Fact]
        public void TheDatePickerKeepsWithinTheLimitsDoneStoresTheDateAndClearEmptiesIt()
        {
            using (var device = Begin())
            {
                device.Run("tap lblDate");
                device.Run("type Picker 2030-01-01");
                // A date after the picker's upper limit snaps to that limit.
                Assert.Contains("Picker  DatePicker  2026-06-30\n", device.Screen());
                device.Run("type Picker 2020-05-01");
                // A date before the lower limit snaps to the lower limit.
                Assert.Contains("Picker  DatePicker  2024-01-01\n", device.Screen());
                device.Run("type Picker 2025-03-14");
                device.Run("tap ButtonDone");

                // The answer is stored as the date formatted with the "g" pattern of the current
                // culture, so the expected string is built the same way.
                var date = new DateTime(2025, 3, 14).ToString("g");
                Assert.Contains($"lblDate  TextView  \"{date}\"\n", device.Screen());
                Assert.Equal(date, App.CurrentInspection.Categories[0].Questions[3].Answer);

                device.Run("tap lblDate");
                // Reopening the picker starts on the stored date.
                Assert.Contains("Picker  DatePicker  2025-03-14\n", device.Screen());
                device.Run("tap ButtonClear");
                Assert.Contains("lblDate  TextView  hint \"Select a date\"\n", device.Screen());
            }
        }

        [Fact]
        public void AddLocationAlertsWhileLocationIsOffAndCapturesThePositionInTheQuestionsUnit()
        {
            using (var device = Begin())
            {
                device.Run("pick lstCategories 1");
                device.Run("tap btnAdd");
                var screen = device.Screen();
                // Location is off at first, so Add shows an alert instead of capturing anything.
                Assert.Contains("[dialog AlertFragment]\n  TitleLabel  TextView  \"Location Not Enabled\"\n", screen);
                Assert.Contains("CancelButton  Button  \"OK\"\n  ModalButton  Button  \"Open Settings\"\n", screen);
                device.Run("tap CancelButton");

                // Sets latitude, longitude and altitude for the device.
                device.Run("location 59.91 10.75 12");
                device.Run("tap btnAdd");
                // Altitude 12 is shown in feet: 12 × 3.2808 = 39.37.
                Assert.Contains("lblLatitude  TextView  \"59.91\"\n  lblLongitude  TextView  \"10.75\"\n  lblAltitude  TextView  \"39.37 feet\"\n", device.Screen());
                // The answer keeps only "latitude, longitude"; the altitude is shown but not
                // stored.
                Assert.Equal("59.91, 10.75", App.CurrentInspection.Categories[1].Questions[0].Answer);

                // The phone moves; the next Add takes the new position.
                device.Run("location 60.39 5.32 20");
                device.Run("tap btnAdd");
                Assert.Equal("60.39, 5.32", App.CurrentInspection.Categories[1].Questions[0].Answer);
            }
        }

        [Fact]
        public void AcknowledgeShowsTheTextAndAnswersOnce()
        {
            using (var device = Begin())
            {
                device.Run("pick lstCategories 1");
                Assert.Contains("lblText  TextView  \"I have read the lockout procedure for this room.\"\n  btnAcknowledge  Button  \"Acknowledge\"\n", device.Screen());
                device.Run("tap btnAcknowledge");
                // Acknowledging marks the question completed and disables the button, so it can be
                // answered only once.
                Assert.Contains("layoutCompleted#2  LinearLayout\n", device.Screen());
                Assert.Contains("btnAcknowledge  Button  \"Acknowledge\"  disabled\n", device.Screen());
            }
        }

        [Fact]
        public void AnAdditionalQuestionOpensInAPanelIsAnsweredThereAndCanBeDeleted()
        {
            using (var device = Begin())
            {
                device.Run("pick lstCategories 1");
                device.Run("tap btnAdditional#3");
                Assert.Contains("lblQuestion#4  TextView  \"Generator hours\"", device.Screen());
                device.Run("type txtValue 1200");
                var generator = App.CurrentInspection.Categories[1].Questions[2];
                // The typed value is stored on the parent question's first additional question,
                // not on the parent's own answer.
                Assert.Equal("1200", generator.AdditionalQuestions[0].Answer);

                device.Run("tap btnDeleteQuestion#4");
                var screen = device.Screen();
                Assert.DoesNotContain("Generator hours", screen);
                // With no additional questions left, the button shows a count of 0 and is hidden.
                Assert.Contains("btnAdditional#3  Button  \"Additional questions (0)\"  hidden\n", screen);
                Assert.Empty(generator.AdditionalQuestions);
            }
        }

        [Fact]
        public void NotApplicableAsksFirstHidesTheAnswerAndCountsAsComplete()
        {
            using (var device = Begin())
            {
                device.Run("pick lstCategories 1");
                // Acknowledging first means 2 of 7 questions are answered before N/A is tried.
                device.Run("tap btnAcknowledge");
                device.Run("tap btnQuestionNotApplicable#3");
                Assert.Contains("TitleLabel  TextView  \"Not Applicable\"", device.Screen());
                device.Run("tap CancelButton");
                // Cancelling the N/A confirmation changes nothing.
                Assert.Contains("lblProgress  TextView  \"2 of 7 answered\"", device.Screen());

                device.Run("tap btnQuestionNotApplicable#3");
                device.Run("tap ModalButton");
                var screen = device.Screen();
                // A question marked N/A counts as answered, and its answer area is hidden.
                Assert.Contains("lblProgress  TextView  \"3 of 7 answered\"", screen);
                Assert.Contains("layoutAnswer#3  LinearLayout  hidden\n", screen);
                Assert.Contains("btnQuestionNotApplicable#3  Button  \"N/A\"  selected\n", screen);
                Assert.True(App.CurrentInspection.Categories[1].Questions[2].IsNotApplicable);

                // Tapping N/A again clears the mark without asking, and the count drops back.
                device.Run("tap btnQuestionNotApplicable#3");
                Assert.Contains("lblProgress  TextView  \"2 of 7 answered\"", device.Screen());
            }
        }

        [Fact]
        public void FlagsFollowTheYesNoLabelsAndTheSliderRangesAtTheirEnds()
        {
            using (var device = Begin())
            {
                device.Run("tap btnNo");
                device.Run("tap btnNo#2");
                var screen = device.Screen();
                // Answering No on "Pump running" raises a High flag, and "Missing" on the checkbox
                // raises a Medium flag. The checkbox's labels become #3 because the No answer also
                // shows the dependent "Pump fault" question in second place.
                Assert.Contains("lblQuestion  TextView  \"Pump running\"\n  lblFlag  TextView  \"Flag: High\"\n", screen);
                Assert.Contains("lblQuestion#3  TextView  \"Guard fitted\"\n  lblFlag#3  TextView  \"Flag: Medium\"\n", screen);
                device.Run("tap btnYes");
                // A flag of None hides the label.
                Assert.Contains("lblFlag  TextView  \"Flag: None\"  hidden\n", device.Screen());

                var slider = App.CurrentInspection.Categories[0].Questions[2];
                // The slider's flag bands by position: up to 7 is None, 8 to 13 is Medium, and 14
                // and above is High.
                foreach (var (position, flag) in new[] { (7, "None"), (8, "Medium"), (13, "Medium"), (14, "High"), (20, "High") })
                {
                    device.Run($"type seekValue {position}");
                    Assert.Equal(flag, slider.Flag.ToString());
                }

                // With Yes answered the dependent is gone again, so the slider's labels return to
                // #3 and show the High flag left from position 20.
                Assert.Contains("lblQuestion#3  TextView  \"Vibration (mm/s)\"\n  lblFlag#3  TextView  \"Flag: High\"\n", device.Screen());
            }
        }

        [Fact]
        public void DependentsShowWhileTheYesNoAnswerOrTheSliderValueEnablesThem()
        {
            using (var device = Begin())
            {
                // The default Yes already counts, so 1 of the 7 visible questions is answered at
                // the start.
                Assert.Contains("lblProgress  TextView  \"1 of 7 answered\"", device.Screen());
                device.Run("tap btnNo");
                var screen = device.Screen();
                Assert.Contains("lblQuestion#2  TextView  \"Pump fault\"", screen);
                // Answering No shows "Pump fault", which raises the total to 8 but is itself
                // unanswered.
                Assert.Contains("lblProgress  TextView  \"1 of 8 answered\"", screen);
                device.Run("tap btnYes");
                Assert.DoesNotContain("Pump fault", device.Screen());

                // Position 14 shows "Vibration source"; 13 hides it again. This is the same edge
                // as the High flag.
                device.Run("type seekValue 14");
                Assert.Contains("\"Vibration source\"", device.Screen());
                device.Run("type seekValue 13");
                screen = device.Screen();
                Assert.DoesNotContain("Vibration source", screen);
                // The slider's value now counts as an answer, and the hidden dependent is left out
                // of the total.
                Assert.Contains("lblProgress  TextView  \"2 of 7 answered\"", screen);
            }
        }
    }
}
