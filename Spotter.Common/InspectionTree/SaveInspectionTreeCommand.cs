/*
 * A command that saves a list of inspection trees from an uploaded file. It carries the file name
 * and path, and says whether the inspections are routed or are templates. It returns the saved
 * trees.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;
using Spotter.Common.Uploads;

namespace Spotter.Common.InspectionTree
{
    [IgnoreValidation]
    public class SaveInspectionTreeCommand : 
        ICommand<List<InspectionTreeDto>>, 
        ICommandInstance,
        IFileUploadCommand
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public bool IsRouted { get; set; }
        public bool InspectionsAreTemplates { get; set; }

        /// <summary>
        /// Null by default; nothing here sets it.
        /// </summary>
        public List<InspectionTreeDto> Inspections { get; set; }
    }
}
