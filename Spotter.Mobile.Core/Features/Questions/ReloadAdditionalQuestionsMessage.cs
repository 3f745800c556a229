/*
 * Message carrying an optional Id, which may be null.
 */
namespace Spotter.Mobile.Core.Features.Questions
{
    public class ReloadAdditionalQuestionsMessage
    {
        public int? Id { get; set; }
    }
}
