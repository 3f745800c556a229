using System;
using System.Collections.Generic;
using Spotter.Common.Inspections;
using Spotter.Common.Questions;
using Spotter.Common.Routing;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Core.Features.Inspections
{
    /// <summary>
    /// An inspection as held on the device, stored as JSON in InspectionBlob. It carries the
    /// InspectionDto fields by name (so maps to and from the server keep them), the tree's lists,
    /// and the local-only fields: LocalId, IsSubmitted, InspectionOnDevice, ReportPath and
    /// RoutingInformation. Every list starts empty.
    /// </summary>
    public class Inspection
    {
        public Inspection()
        {
            Categories = new List<Category>();
            Info = new List<Question>();
            AdditionalQuestions = new List<Question>();
            Routes = new List<InspectionRouteDto>();
        }

        public int Id { get; set; }

        /// <summary>
        /// The device's key for the inspection, the InspectionId of its stored row.
        /// </summary>
        public string LocalId { get; set; }

        public bool IsDeleted { get; set; }
        public string InspectionGuid { get; set; }
        public int? TemplateId { get; set; }
        public int AssignedToUserId { get; set; }
        public int? DefaultReportId { get; set; }
        public int LastModifiedById { get; set; }
        public string Name { get; set; }
        public bool IsCallbackSuccess { get; set; }
        public int CallbackStatus { get; set; }
        public string CallbackError { get; set; }
        public bool ShowOnAllDevices { get; set; }
        public bool IsActive { get; set; }
        public bool AllowCompletedCopies { get; set; }
        public bool AllowRouting { get; set; }
        public bool HasRoutes { get; set; }
        public bool RequireCopiedAcceptance { get; set; }
        public InspectionState State { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public LocationDto CreationLocation { get; set; }
        public LocationDto SubmissionLocation { get; set; }
        public DateTime? SubmittedDate { get; set; }
        public DateTime? SyncedDate { get; set; }
        public string ETag { get; set; }
        public int PEDocTypeId { get; set; }
        public int? PEVault_PEId { get; set; }
        public int? PEImportType { get; set; }
        public int? PEDBConnectionID { get; set; }
        public int? PEDBExportTableID { get; set; }
        public decimal? PercentComplete { get; set; }
        public string FieldReport { get; set; }
        public string User { get; set; }

        public List<Category> Categories { get; set; }
        public List<Question> Info { get; set; }
        public List<Question> AdditionalQuestions { get; set; }
        public List<InspectionRouteDto> Routes { get; set; }

        public bool IsSubmitted { get; set; }
        public bool InspectionOnDevice { get; set; }
        public string ReportPath { get; set; }

        /// <summary>
        /// Set when the inspection is to be routed to another user on its next upload.
        /// </summary>
        public RouteOnlyInspectionCommand RoutingInformation { get; set; }

        /// <summary>
        /// Routed by this device: it has routing details to upload.
        /// </summary>
        public bool IsRouted
        {
            get { return RoutingInformation != null; }
        }

        /// <summary>
        /// Routed here by another user: it has routes, is assigned to the signed-in user and is not
        /// yet submitted.
        /// </summary>
        public bool IsRoutedToMe
        {
            get { return HasRoutes && AssignedToUserId == App.UserId && !IsSubmitted; }
        }
    }
}
