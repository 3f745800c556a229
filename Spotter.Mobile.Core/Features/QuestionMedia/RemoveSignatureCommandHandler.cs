/*
 * Removes a question's signature by taking its first media item off the list and deleting that
 * item's file from storage. It expects the signature to be the first media entry, which is where
 * SaveSignatureToQuestionCommandHandler places it.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.Questions;
using System.Linq;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class RemoveSignatureCommandHandler : ICommandHandler<RemoveSignatureCommand>
    {
        private readonly IFileStorageService fileStorageService;

        public RemoveSignatureCommandHandler(IFileStorageService fileStorageService)
        {
            this.fileStorageService = fileStorageService;
        }

        public CommandResultBase Execute(RemoveSignatureCommand request)
        {
            // First throws InvalidOperationException when the question has no media, so callers
            // must only send this for a question that has a signature.
            var qMedia = request.Question.Media.First();
            request.Question.Media.Remove(request.Question.Media.First());
            // The item is removed from the in-memory list before its file is deleted; persisting
            // the question is left to the caller.
            fileStorageService.Delete(qMedia.FilePath);
            
            request = null;
            return new CommandResultBase();
        }
    }
}
