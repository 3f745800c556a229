/*
 * A command that deletes the inspection with the given id.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Inspections
{
    public class DeleteInspectionCommand
        : ICommand
    {
        public int Id { get; set; }
    }
}
