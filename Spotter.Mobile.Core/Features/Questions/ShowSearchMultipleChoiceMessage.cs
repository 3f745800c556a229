using System;
using System.Collections.Generic;

namespace Spotter.Mobile.Core.Features.Questions
{
    /// <summary>
    /// Asks the view to show the options in a searchable list; ToggleOption runs for each option
    /// the user picks.
    /// </summary>
    public class ShowSearchMultipleChoiceMessage
    {
        public ShowSearchMultipleChoiceMessage(List<MultipleChoiceOptionViewModel> options, bool isMultiSelect, Action<MultipleChoiceOptionViewModel> toggleOption)
        {
            Options = options;
            IsMultiSelect = isMultiSelect;
            ToggleOption = toggleOption;
        }

        public List<MultipleChoiceOptionViewModel> Options { get; set; }

        public bool IsMultiSelect { get; set; }

        public Action<MultipleChoiceOptionViewModel> ToggleOption { get; set; }
    }
}
