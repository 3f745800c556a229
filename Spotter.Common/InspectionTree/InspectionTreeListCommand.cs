/*
 * A command that asks for an InspectionTreeList, the inspection trees together with their grouped
 * endpoint lists. Its filters and flags match InspectionTreeCommand field for field, so a change
 * to one usually belongs in both.
 */
using System;

using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Dto;
using Torvevik.Core.Common.Validation;
using Spotter.Common.Inspections;
using Spotter.Common.Uploads;

namespace Spotter.Common.InspectionTree
{
    [IgnoreValidation]
    public class InspectionTreeListCommand : ICommand<InspectionTreeList>
    {
        public int? InspectionId { get; set; }

        public Guid? DeviceKey { get; set; }
        public int? PEVault_PEId { get; set; }

        public bool OnlyTemplates { get; set; }
        public bool OnlyInspections { get; set; }
        public bool IncludeInactiveTemplates { get; set; }
        public bool ExportAsTemplate { get; set; }
        public bool AutoSyncEnabled { get; set; }
        public string PEAPI_Key { get; set; }

        public bool SkipPullEndpointData { get; set; }
    }
}
