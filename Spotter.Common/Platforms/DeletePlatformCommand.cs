/*
 * A command that deletes the platform with the given id.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Platforms
{
    [IgnoreValidation]
    public class DeletePlatformCommand
        : ICommand
    {
        public int Id { get; set; }
    }
}
