namespace Spotter.Mobile.Droid.Features.Questionnaire.Questions.Handlers
{
    using System;
    using Android.Widget;
    using Core.Extensions;
    using Core.Features.Questions;

    /// <summary>
    /// Represents a handler for the <see cref="Common.Questions.QuestionType.Location"/> question
    /// type: Add Location starts the location manager and answers with its latest position, which
    /// SetAnswer keeps as the answer location in the question's unit; latitude, longitude and
    /// altitude show it. With location off the manager shows its alert and nothing is answered.
    /// </summary>
    public class LocationQuestionHandler : QuestionTypeHandler
    {
        private TextView lblLatitude;
        private TextView lblLongitude;
        private TextView lblAltitude;

        public LocationQuestionHandler(Question model) : base(model, Resource.Layout.li_questionnaire_questions_location)
        {
        }

        protected override void InitializeView()
        {
            this.lblLatitude = View.FindViewById<TextView>(Resource.Id.lblLatitude);
            this.lblLongitude = View.FindViewById<TextView>(Resource.Id.lblLongitude);
            this.lblAltitude = View.FindViewById<TextView>(Resource.Id.lblAltitude);
            this.ShowLocation();

            View.FindViewById<Button>(Resource.Id.btnAdd).Click += this.HandleAddClicked;
        }

        private async void HandleAddClicked(object sender, EventArgs e)
        {
            await App.LocationManager.StartUpdatingLocation();

            // Not updating means location is off (the manager has shown its alert) or no fix came.
            var location = App.LocationManager.LatestLocation;
            if (!App.LocationManager.IsUpdating || location == null)
            {
                return;
            }

            this.SetAnswer(location.PrettyPrintCoordinates());
            this.ShowLocation();
        }

        private void ShowLocation()
        {
            var location = string.IsNullOrEmpty(this.Model.Answer) ? null : this.Model.AnswerLocation;
            this.lblLatitude.Text = location?.PrettyPrint(x => x.Latitude);
            this.lblLongitude.Text = location?.PrettyPrint(x => x.Longitude);
            this.lblAltitude.Text = location?.PrettyPrint(x => x.Altitude, true);
        }
    }
}
