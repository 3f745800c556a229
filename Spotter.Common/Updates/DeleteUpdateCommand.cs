/*
 * Command naming, by Id, an update entry to delete; it skips validation and declares no result.
 */
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Tracking;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Updates
{
    [IgnoreValidation]
    public class DeleteUpdateCommand : ICommand
    {
        public int Id { get; set; }
    }
}
