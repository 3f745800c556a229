/*
 * File-save command for a report logo, given as a stream and file name. It returns a string and is
 * marked IgnoreValidation.
 */
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Tenants
{
    [IgnoreValidation]
    public class SaveReportLogoCommand : ISaveFileCommand<string>
    {
        public string FileName { get; set; }
        public System.IO.Stream Stream { get; set; }
    }
}
