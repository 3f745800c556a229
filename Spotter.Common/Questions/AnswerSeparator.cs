/*
 * Answer separator strings: a multi-character Constant and a comma-space PrettyValue.
 */
namespace Spotter.Common.Questions
{
    public static class AnswerSeparator
    {
        public const string Constant = "##||##";
        public const string PrettyValue = ", ";
    }
}
