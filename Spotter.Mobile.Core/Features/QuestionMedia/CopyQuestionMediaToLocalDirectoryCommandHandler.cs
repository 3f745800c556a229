/*
 * Copies a media file into the app's Media storage folder and returns the stored filename as the
 * command result. The handler first resolves the source path, then opens the file through the file
 * provider, and finally saves it under a new GUID-prefixed name.
 */
using System;
using System.IO;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Extensions;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.PlatformServices;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class CopyQuestionMediaToLocalDirectoryCommandHandler : ICommandHandler<CopyQuestionMediaToLocalDirectoryCommand, string>
    {
        private readonly IFileStorageService fileStorageService;
        private readonly IFileProvider fileProvider;

        public CopyQuestionMediaToLocalDirectoryCommandHandler(IFileStorageService fileStorageService, IFileProvider fileProvider)
        {
            this.fileProvider = fileProvider;
            this.fileStorageService = fileStorageService;
        }

        /// <summary>
        /// Copies the file into Media under a GUID prefix, e.g. "a1b2..._photo.jpg", so repeated
        /// copies never clash.
        /// </summary>
        public CommandResultBase<string> Execute(CopyQuestionMediaToLocalDirectoryCommand request)
        {
            // A relative path is resolved through file storage before opening, while any other
            // path is passed to the provider unchanged.
            var qualifiedFilePath = request.IsRelative ? this.fileStorageService.GetFullPath(request.FilePath) : request.FilePath;
            // The using declaration keeps the file open until the method returns, which is after
            // Save has read it.
            using var file = this.fileProvider.GetFile(qualifiedFilePath);

            // Path.GetFileName strips directories, so "x/photo.jpg" is saved as
            // "<guid>_photo.jpg".
            var newLocalFilename = this.fileStorageService.Save(file, "Media", Guid.NewGuid() + "_" + Path.GetFileName(request.FilePath));

            return newLocalFilename.AsResult();
        }
    }
}
