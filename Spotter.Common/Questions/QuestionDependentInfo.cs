/*
 * Pair of flags telling whether a question is dependent and whether it has a dependent.
 */
namespace Spotter.Common.Questions
{
    public class QuestionDependentInfo
    {
        public QuestionDependentInfo()
        {
            // Both are set to false explicitly, which is the same as the bool default.
            IsDependent = false;
            HasDependent = false;
        }
        public bool IsDependent { get; set; }
        public bool HasDependent { get; set; }
    }
}
