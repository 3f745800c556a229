/*
 * Question kinds numbered 0 to 9 in order; Text aliases TextField, so both equal 2.
 */
namespace Spotter.Common.Questions
{
    public enum QuestionType
    {
        YesNo,
        MultipleChoice,
        TextField,
        Slider,
        DateTime,
        Media,
        Signature,
        Location,
        Acknowledge,
        Checkbox = 9,
        Text = TextField
    }
}
