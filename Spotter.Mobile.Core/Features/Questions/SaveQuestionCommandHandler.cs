/*
 * Sets the question's Modified time to UTC now, then saves App.CurrentInspection. The request
 * carries no inspection, so the question is persisted only as part of whatever inspection that
 * property holds.
 */
using System;
using Torvevik.Core.Common.Commands;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class SaveQuestionCommandHandler : ICommandHandler<SaveQuestionCommand>
    {
        private readonly ICommandHandler<SaveInspectionCommand> saveInspectionCommand;

        public SaveQuestionCommandHandler(ICommandHandler<SaveInspectionCommand> saveInspectionCommand)
        {
            this.saveInspectionCommand = saveInspectionCommand;
        }

        public CommandResultBase Execute(SaveQuestionCommand request)
        {
            request.Question.Modified = DateTime.UtcNow;

            saveInspectionCommand.Execute(new SaveInspectionCommand(App.CurrentInspection, true));

            return new CommandResultBase();
        }
    }
}
