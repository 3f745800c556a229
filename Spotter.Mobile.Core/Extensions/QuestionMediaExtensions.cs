/*
 * Builds a display title for media: empty for null media, the alternate title when the media has
 * no title, otherwise the quoted media title and inspection name.
 */
using Spotter.Common;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.QuestionMedia;

namespace Spotter.Mobile.Core.Extensions
{
    public static class QuestionMediaExtensions
    {
        public static string GetTitle(this QuestionMedia media, Inspection inspection, string alternateTitle)
        {
            return media == null ? string.Empty : (string.IsNullOrEmpty(media.Title) ? alternateTitle : string.Format("media \"{0}\" for \"{1}\"",media.Title,inspection.Name));
        }
    }
}
