/*
 * File-save command for a logo, given as a stream, a file name and a Type string. It returns a
 * string and is marked IgnoreValidation.
 */
using System.IO;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Tenants
{
    [IgnoreValidation]
    public class SaveLogoCommand : ISaveFileCommand<string>
    {
        public string FileName { get; set; }
        public Stream Stream { get; set; }
        public string Type { get; set; }
    }
}
