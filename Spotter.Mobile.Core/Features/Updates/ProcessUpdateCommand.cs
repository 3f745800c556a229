/*
 * Command carrying the app's current version string, for comparison with the server's update.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Updates
{
    public class ProcessUpdateCommand : ICommand<UpdateStatus>
    {
        public string CurrentVersion { get; set; }
    }
}
