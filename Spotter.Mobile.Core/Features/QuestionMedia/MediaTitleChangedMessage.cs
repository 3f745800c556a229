/*
 * An empty message type; only its type carries meaning.
 */
using Torvevik.Core.Mobile.Common.Messages;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class MediaTitleChangedMessage
    {
    }
}
