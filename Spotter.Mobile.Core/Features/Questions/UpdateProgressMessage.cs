/*
 * Message type with no members; it carries no data beyond its type.
 */
namespace Spotter.Mobile.Core.Features.Questions
{
    public class UpdateProgressMessage
    {
        // No members
    }
}
