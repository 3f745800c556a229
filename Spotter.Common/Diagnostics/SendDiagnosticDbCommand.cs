/*
 * A command that carries a diagnostic database as raw bytes, along with the user's email and the
 * file name and path fields of IFileUploadCommand.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;
using Spotter.Common.Uploads;

namespace Spotter.Common.Diagnostics
{
    [IgnoreValidation]
    public class SendDiagnosticDbCommand : 
        ICommand,
        IFileUploadCommand
    {
        public string UserEmail { get; set; }
        public byte[] DbBytes { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }
}
