/*
 * A command that asks for a list of inspection trees. The optional inspection id, device key and
 * vault id narrow the request. The flags choose templates, inspections, inactive templates, export
 * form, auto sync and whether to skip pulling endpoint data. InspectionTreeListCommand carries the
 * same fields but returns an InspectionTreeList instead.
 */
using System;
using System.Collections.Generic;

using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Dto;
using Torvevik.Core.Common.Validation;
using Spotter.Common.Inspections;

namespace Spotter.Common.InspectionTree
{
    [IgnoreValidation]
    public class InspectionTreeCommand : ICommand<List<InspectionTreeDto>>
    {
        public int? InspectionId { get; set; }

        public Guid? DeviceKey { get; set; }
        public int? PEVault_PEId { get; set; }
        
        /// <summary>
        /// Both "only" flags are independent booleans that default to false, so a caller that sets
        /// neither leaves both off.
        /// </summary>
        public bool OnlyTemplates { get; set; }
        public bool OnlyInspections { get; set; }
        public bool IncludeInactiveTemplates { get; set; }
        public bool ExportAsTemplate { get; set; }
        public bool AutoSyncEnabled { get; set; }
        public string PEAPI_Key { get; set; }

        public bool SkipPullEndpointData { get; set; }
    }
}
