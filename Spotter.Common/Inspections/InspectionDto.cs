/*
 * The flat data of one inspection, as used by queries and commands and as the base of
 * InspectionTreeDto. It holds ids and the template link, flags for display and routing, state and
 * timestamps, the creation and submission locations, callback results, and the PE and vault
 * settings. Nullable members such as TemplateId, SubmittedDate and SyncedDate are null when the
 * value is absent.
 */
using System;
using System.Collections.Generic;
using Spotter.Common.PEVaults;
using Spotter.Common.Questions;

namespace Spotter.Common.Inspections
{
    public class InspectionDto
    {
        public int Id { get; set; }
        public bool IsDeleted { get; set; }
        public string InspectionGuid { get; set; }
        /// <summary>
        /// Nullable, so an inspection can exist without a template link.
        /// </summary>
        public int? TemplateId { get; set; }
        public int AssignedToUserId { get; set; }
        public int? DefaultReportId { get; set; }
        public int LastModifiedById { get; set; }
        public string Name { get; set; }
        public bool IsCallbackSuccess { get; set; }
        /// <summary>
        /// An int here, beside a boolean IsCallbackSuccess and a string error for the same
        /// callback.
        /// </summary>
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

        /// <summary>
        /// Both locations are null until assigned.
        /// </summary>
        public LocationDto CreationLocation { get; set; }
        
        public LocationDto SubmissionLocation { get; set; }

        public DateTime? SubmittedDate { get; set; }

        public DateTime? SyncedDate { get; set; }
        public string ETag { get; set; }
        public int PEDocTypeId { get; set; }

        /// <summary>
        /// A single vault PE id, beside the full PEVaults list below, which is null until set.
        /// </summary>
        public int? PEVault_PEId { get; set; }
        
        public List<PEVaultDto> PEVaults { get; set; }

        public int? PEImportType { get; set; }
        public int? PEDBConnectionID { get; set; }
        public int? PEDBExportTableID { get; set; }        
        /// <summary>
        /// A nullable decimal, unlike the double PercentComplete in the counts models.
        /// </summary>
        public decimal? PercentComplete { get; set; }
        public string FieldReport { get; set; }
    }
}
