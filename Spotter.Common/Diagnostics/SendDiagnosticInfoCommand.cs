/*
 * A command that wraps one DiagnosticInfoDto so it can be dispatched as a diagnostic report.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Diagnostics
{
    [IgnoreValidation]
    public class SendDiagnosticInfoCommand : ICommand
    {
        public DiagnosticInfoDto DiagnosticInfo { get; set; }
    }
}
