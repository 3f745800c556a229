/*
 * A query with no parameters whose answer is the active update, or null.
 */
using Torvevik.Core.Common.Queries;

namespace Spotter.Mobile.Core.Features.Updates
{
    public class GetUpdateQuery : IQuery<Update>
    {
    }
}
