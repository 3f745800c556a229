namespace Spotter.Mobile.Core.Features.Routing
{
    using Torvevik.Core.Common.Commands;
    using Spotter.Common.Questions;
    using Spotter.Mobile.Core.Features.Inspections;

    /// <summary>
    /// Submits Inspection and then routes it to ToUserId with an optional Note.
    /// </summary>
    public class RouteInspectionCommand : ICommand
    {
        public Inspection Inspection { get; set; }

        public int ToUserId { get; set; }

        public string Note { get; set; }
    }
}
