/*
 * Report template as returned to callers: its Id, an optional TenantId, Name, FileUrl, an
 * IsDefault marker and a SyncFusion report id.
 */
using Torvevik.Core.Common;

namespace Spotter.Common.ReportTemplates
{
    public class ReportTemplateDto
    {
        public int Id { get; set; }

        public int? TenantId { get; set; }

        public string Name { get; set; }

        public string FileUrl { get; set; }

        public bool IsDefault { get; set; }

        public string SyncFusionReportId { get; set; }
    }
}
