/*
 * A command that saves a platform's name and returns it; Id is nullable.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Platforms
{
    [IgnoreValidation]
    public class SavePlatformCommand
        : ICommand<PlatformDto>,
        ICommandInstance
    {
        public int? Id { get; set; }

        public string Name { get; set; }
    }
}
