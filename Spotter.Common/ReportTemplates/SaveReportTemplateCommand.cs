/*
 * File-save command for a report template, given as a stream with its file name, a name and a
 * default marker. It returns a ReportTemplateDto. Id and TenantId are nullable, so either can be
 * left unset.
 */
using System.IO;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Tracking;
using Spotter.Common.ReportTemplates;
using Spotter.Common.Tenants;

namespace Spotter.Common.ReportTemplates
{
    public class SaveReportTemplateCommand : ISaveFileCommand<ReportTemplateDto>
    {
        public int? Id { get; set; }

        public int? TenantId { get; set; }

        public string Name { get; set; }

        public string FileName { get; set; }

        public Stream Stream { get; set; }

        public bool IsDefault { get; set; }
    }
}
