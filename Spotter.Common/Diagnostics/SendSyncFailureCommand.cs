/*
 * A command that reports a failed sync for one form, given by its id, name and a message.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Diagnostics
{
    [IgnoreValidation]
    public class SendSyncFailureCommand : ICommand
    {
        public string FormId { get; set; }
        public string FormName { get; set; }
        public string Message { get; set; }
    }
}
