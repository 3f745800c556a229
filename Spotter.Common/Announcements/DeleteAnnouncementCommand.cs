/*
 * Command naming the announcement to delete by Id; marked IgnoreValidation and returns no result.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Announcements
{
    [IgnoreValidation]
    public class DeleteAnnouncementCommand : ICommand
    {
        public int Id { get; set; }
    }
}
