/*
 * Query for the cached value under Key, typed as T; configuration supplies a fallback handler for
 * any T.
 */
using Torvevik.Core.Common.Queries;

namespace Torvevik.Core.Mobile.Common.Features.Caching
{
    public class GetItemFromCacheQuery<T> : IQuery<T>
    {
        public GetItemFromCacheQuery(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
    }
}
