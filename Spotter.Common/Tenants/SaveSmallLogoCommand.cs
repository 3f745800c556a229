/*
 * File-save command for a small logo, given as a stream and file name. It returns a string and
 * skips validation.
 */
using System.IO;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Tenants
{
    [IgnoreValidation]
    public class SaveSmallLogoCommand : ISaveFileCommand<string>
    {
        public string FileName { get; set; }
        public Stream Stream { get; set; }
    }
}
