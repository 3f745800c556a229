/*
 * Stores a signature image and makes it the question's single image media entry. The handler
 * rewinds the stream and saves it under "Media" with a new Guid file name ending in .jpg. It then
 * deletes the file of any existing first media item, removes that item, and adds a new
 * QuestionMedia that points at the saved file.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.Questions;
using System;
using System.IO;
using System.Linq;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class SaveSignatureToQuestionCommandHandler : ICommandHandler<SaveSignatureToQuestionCommand>
    {
        private readonly IFileStorageService fileStorageService;

        public SaveSignatureToQuestionCommandHandler(IFileStorageService fileStorageService)
        {
            this.fileStorageService = fileStorageService;
        }

        public CommandResultBase Execute(SaveSignatureToQuestionCommand request)
        {
            // Rewinding is needed because the stream may have been written to and left at its end.
            // A stream that cannot seek throws NotSupportedException here.
            request.Stream.Position = 0;

            // The new file is saved before the old one is deleted, so if Save throws, the previous
            // signature and its file are left untouched.
            var fileName = fileStorageService.Save(request.Stream, "Media", Guid.NewGuid() + ".jpg");

            // Only the first existing item is replaced; any further media entries on the question
            // are kept.
            var existingMedia = request.Question.Media.FirstOrDefault();
            if (existingMedia != null)
            {
                this.fileStorageService.Delete(existingMedia.FilePath);
                request.Question.Media.Remove(existingMedia);
            }

            request.Question.Media.Add(new Features.QuestionMedia.QuestionMedia
            {
                ClientId = Guid.NewGuid(),
                FilePath = fileName,
                MediaType = MediaType.Image
            });
            
            request = null;
            return new CommandResultBase();
        }
    }
}
