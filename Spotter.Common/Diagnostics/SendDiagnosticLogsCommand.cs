/*
 * A command that carries a diagnostic log as one string, tagged with the sending user's email.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Diagnostics
{
    [IgnoreValidation]
    public class SendDiagnosticLogsCommand : ICommand
    {
        public string UserEmail { get; set; }
        public string Log { get; set; }
    }
}
