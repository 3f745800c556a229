/*
 * A command that saves an inspection's settings and returns the saved InspectionDto. Its fields
 * mirror InspectionDto, apart from the id lists InfoIds, DeviceIds and PEVaultIds, which send
 * related records by id only. Id and the related ids are nullable, so the caller can leave them
 * unset. The lists are not initialised, so they are null unless the caller fills them.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Inspections
{
    public class SaveInspectionCommand :
        ICommand<InspectionDto>,
        ICommandInstance
    {
        /// <summary>
        /// Nullable, unlike the int Id of CopyInspectionCommand and InspectionDto.
        /// </summary>
        public int? Id { get; set; }
        public string InspectionGuid { get; set; }
        public int? TemplateId { get; set; }
        public int? DefaultReportId { get; set; }
        public string Name { get; set; }
        public bool IsTemplate { get; set; }
        public bool ShowOnAllDevices { get; set; }
        public bool IsActive { get; set; }
        public bool AllowCompletedCopies { get; set; }
        public bool RequireCopiedAcceptance { get; set; }
        public bool AllowRouting { get; set; }
        public InspectionState State { get; set; }
        /// <summary>
        /// Both dates can stay null when the inspection has not been submitted or synced.
        /// </summary>
        public System.DateTime? SubmittedDate { get; set; }
        public System.DateTime? SyncedDate { get; set; }

        public List<int> InfoIds { get; set; }
        public List<int> DeviceIds { get; set; }

        /// <summary>
        /// PEDocTypeId is a plain int, while the other PE settings are nullable.
        /// </summary>
        public int PEDocTypeId { get; set; }
        public int? PEVault_PEId { get; set; }
        public List<int> PEVaultIds { get; set; }
        public int? PEImportType { get; set; }
        public int? PEDBConnectionID { get; set; }
        public int? PEDBExportTableID { get; set; }
        public decimal? PercentComplete { get; set; }
        public string FieldReport { get; set; }
    }
}
