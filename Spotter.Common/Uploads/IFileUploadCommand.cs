/*
 * Contract for commands carrying a file's name and its path as strings.
 */
namespace Spotter.Common.Uploads
{
    public interface IFileUploadCommand
    {
        string FileName { get; set; }
        string FilePath { get; set; }
    }
}
