/*
 * A command that saves a question group in a category and returns it. QuestionIds lists its
 * questions and is null unless set.
 */
using System.Collections.Generic;
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.QuestionGroups
{
    public class SaveQuestionGroupCommand
        : ICommand<QuestionGroupDto>,
        ICommandInstance
    {
        public int? Id { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }

        public bool ShowLabel { get; set; }
        public List<int> QuestionIds { get; set; }
    }
}
