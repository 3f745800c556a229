/*
 * Members a question shares with its siblings: its role and nullable category, inspection,
 * additional-parent and dependent-parent ids.
 */
namespace Spotter.Common.Questions
{
    public interface IQuestionSibling
    {
        QuestionRole Role { get; set; }
        int? CategoryId { get; set; }
        int? InspectionId { get; set; }
        int? AdditionalParentId { get; set; }
        int? DependentParentId { get; set; }
    }
}
