/*
 * A command with no parameters; its handler deletes every stored Announcement row.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Announcements
{
    public class DeleteAnnouncementCommand : ICommand
    {
    }
}
