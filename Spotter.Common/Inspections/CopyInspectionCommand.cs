/*
 * A command that copies an inspection and returns the new InspectionDto. It carries the source id
 * and guid, the new name and template settings, the info, device and vault id lists, and the PE
 * and field report settings.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Inspections
{
    public class CopyInspectionCommand :
        ICommand<InspectionDto>,
        ICommandInstance
    {
        /// <summary>
        /// Unlike SaveInspectionCommand's Id, this one is not nullable.
        /// </summary>
        public int Id { get; set; }
        public string InspectionGuid { get; set; }
        public int? DefaultReportId { get; set; }
        public string Name { get; set; }
        public bool IsTemplate { get; set; }
        public bool ShowOnAllDevices { get; set; }

        /// <summary>
        /// None of these lists is initialised, so each is null unless the caller sets it.
        /// </summary>
        public List<int> InfoIds { get; set; }
        public List<int> DeviceIds { get; set; }
        public List<int> PEVaultIds { get; set; }

        public int? PEImportType { get; set; }
        public int PEDocTypeId { get; set; }
        public int? PEDBConnectionID { get; set; }
        public int? PEDBExportTableID { get; set; }
        public string FieldReport { get; set; }
    }
}
