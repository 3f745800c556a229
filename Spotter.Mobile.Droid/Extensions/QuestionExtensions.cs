/*
 * Turns a question's multiple-choice data into option view models for display. For a new
 * inspection it fills missing options from the cached lists, sorts them, appends an "Other" item
 * if allowed and marks the ones the current answer selects. For any other state it shows only the
 * answers, each already selected, or a single "Not Applicable" item. GetViewableOptions then
 * narrows a list from GetOptions to what should be shown, using a "Select Items" placeholder when
 * a new question has no answer.
 */
using System.Collections.Generic;
using System.Linq;
using Spotter.Common.InspectionTree;
using Spotter.Common.Inspections;
using Spotter.Common.Questions;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Droid.Extensions
{
    public static class QuestionExtensions
    {
        public static List<MultipleChoiceOptionViewModel> GetOptions(this Question question)
        {
            // Only a new inspection gets the full, editable option list.
            if (App.CurrentInspection.State == InspectionState.New)
            {
                // Options are fetched only while the question has none; assigning them to the
                // question makes later calls skip this.
                if (!string.IsNullOrEmpty(question.MultipleChoiceOptionsEndpointUrl) && question.MultipleChoiceOptions.Count == 0)
                {
                    var endpointUID = MultipleChoiceEndpointList.GetEndpointUID(question.MultipleChoiceOptionsEndpointUrl);
                    if (App.DalLists != null)
                    {
                        var deficiencyList = App.DalLists.Where(x => x.EndpointUID == endpointUID).FirstOrDefault();
                        if (deficiencyList != null)
                        {
                            // Options come from the first question in the matched list.
                            var dto = deficiencyList.QuestionDto.FirstOrDefault();
                            var options = AutoMapper.Mapper.Map<List<MultipleChoiceOption>>(dto.MultipleChoiceOptions);
                            //Sometimes the Server and the templates do not match up properly, as a timesaver we can do a best fit here 
                            if (!string.IsNullOrEmpty(question.Answer)) {
                                // The match is exact and case-sensitive; an unmatched answer is
                                // added as its own option unless free text entry is allowed.
                                var match = options.Any(x => x.Text == question.Answer);
                                if (!match && !question.MultipleChoiceAllowTextEntry)
                                {
                                    options.Add(new MultipleChoiceOption { Text = question.Answer });
                                }
                            }
                            //END match section
                                
                            question.MultipleChoiceOptions = options;
                        }
                    }
                }


                // Sorted by SortOrder; the "Other" item added below always comes last.
                var items = question.MultipleChoiceOptions.OrderBy(x => x.SortOrder).Select(x => new MultipleChoiceOptionViewModel { Item = x }).ToList();

                if (question.MultipleChoiceAllowOther.GetValueOrDefault())
                {
                    items.Add(new MultipleChoiceOptionViewModel
                    {
                        Item = new MultipleChoiceOption { Text = question.MultipleChoiceOtherLabel }
                    });
                }

                if (question.MultipleChoiceAllowMultipleAnswers.GetValueOrDefault())
                {
                    var answers = question.GetMultiAnswers();
                    
                    foreach (var option in items)
                    {
                        // With answers A and "custom" over items A, B and Other, A is selected,
                        // and Other is selected because "custom" matches no item text.
                        option.IsSelected = answers.Any(x => x == option.Item.Text);

                        if (option.Item.Text == question.MultipleChoiceOtherLabel)
                        {
                            option.IsSelected = answers.Any(x => string.IsNullOrEmpty(x)) || !answers.All(items.Select(y => y.Item.Text).Contains);
                        }
                    }
                }
                else if (question.Answer != null)
                {
                    // An exact match wins; otherwise the "Other" item is selected, and if neither
                    // exists nothing is.
                    var itemToSelect = items.FirstOrDefault(x => x.Item.Text == question.Answer) ??
                                       items.FirstOrDefault(x => x.Item.Text == question.MultipleChoiceOtherLabel);
                    if (itemToSelect != null)
                    {
                        itemToSelect.IsSelected = true;
                    }
                }

                return items;
            }

            // Outside a new inspection, a not applicable question shows one fixed item.
            if (question.IsNotApplicable)
            {
                return new List<MultipleChoiceOptionViewModel>
                {
                    new MultipleChoiceOptionViewModel { Item = new MultipleChoiceOption { Text = "Not Applicable" } }
                };
            }

            // Each answer becomes one selected item, so only answered values are listed.
            var answersFinal = question.MultipleChoiceAllowMultipleAnswers.GetValueOrDefault() ? question.GetMultiAnswers() : new[] { question.Answer };

            return answersFinal.Select(x => new MultipleChoiceOptionViewModel
                {
                    Item =
                        new MultipleChoiceOption { Text = x == question.MultipleChoiceOtherLabel ? question.MultipleChoiceOtherLabel : x },
                    IsSelected = true

                }).ToList();
        }

        public static List<MultipleChoiceOptionViewModel> GetViewableOptions(this Question question, List<MultipleChoiceOptionViewModel> options)
        {
            if (App.CurrentInspection.State == InspectionState.New)
            {
                // A new question with no answer shows a single unselected "Select Items" item
                // instead of its options.
                return question.Answer == null ? GetSearchOptions() : options.Where(x => x.IsSelected).ToList();
            }
            // For a not applicable question every option is kept, which from GetOptions is the
            // single "Not Applicable" item.
            return question.IsNotApplicable ? options.ToList() : options.Where(x => x.IsSelected).ToList();
        }

        private static List<MultipleChoiceOptionViewModel> GetSearchOptions()
        {
            var options = new List<MultipleChoiceOptionViewModel>();
            options.Add(new MultipleChoiceOptionViewModel()
            {
                IsSelected = false,
                Item = new MultipleChoiceOption()
                {
                    Text = "Select Items"
                }
            });
            return options;
        }
    }
}
