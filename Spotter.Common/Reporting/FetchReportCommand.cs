/*
 * Command that produces a report for one inspection as a MemoryStream and is marked
 * IgnoreValidation. The inspection is given by InspectionId and InspectionGuid, and also as a full
 * InspectionContract. A template can be given by a nullable ReportTemplateId or by
 * ReportTemplateLocation. The command also carries a SyncToPE switch with PEAPI_Key and a default
 * logo path.
 */
using System.IO;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Authentication;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Storage;
using Torvevik.Core.Common.Tracking;
using Torvevik.Core.Common.Validation;
using Spotter.Common.Locations;
using Spotter.Common.Questions;
using Spotter.Common.Users;
using Spotter.Contracts;

namespace Spotter.Common.Reporting
{
    [IgnoreValidation]
    public class FetchReportCommand : ICommand<MemoryStream>
    {
        public int InspectionId { get; set; }
        public string InspectionGuid { get; set; }
        public int? ReportTemplateId { get; set; }
        public string ReportTemplateLocation { get; set; }
        public bool SyncToPE { get; set; }
        public string PEAPI_Key { get; set; }
        public string DefaultLogoPath { get; set; }    
        public InspectionContract Inspection { get; set; }
    }
}
