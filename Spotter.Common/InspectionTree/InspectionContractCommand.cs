/*
 * A command that asks for an InspectionContract for one inspection id, with options for the
 * device, a key, and hiding unanswered questions.
 */
using System;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Dto;
using Spotter.Contracts;

namespace Spotter.Common.InspectionTree
{
    public class InspectionContractCommand : ICommand<InspectionContract>
    {
        public int InspectionId { get; set; }

        public Guid? DeviceKey { get; set; }
     
        public bool HideUnansweredQuestions { get; set; }

        public string PEAPI_Key { get; set; }
    }
}
