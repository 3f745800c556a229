/*
 * Looks up a cached entry by the query's key in the cache context and turns its stored JSON text
 * back into a T. The configuration registers this as the fallback handler for any
 * GetItemFromCacheQuery<T>.
 */
using System;
using System.IO;
using System.Linq;
using Torvevik.Core.Common.Queries;
using Torvevik.Core.Mobile.Common.Data;
using Newtonsoft.Json;

namespace Torvevik.Core.Mobile.Common.Features.Caching
{
    public class GetItemFromCacheQueryHandler<T> : IQueryHandler<GetItemFromCacheQuery<T>, T>
    {
        private readonly ICacheContext cacheContext;

        public GetItemFromCacheQueryHandler(ICacheContext cacheContext)
        {
            this.cacheContext = cacheContext;
        }

        public T Execute(GetItemFromCacheQuery<T> request)
        {
            // If several entries share the key, only the first one found is used.
            var item = cacheContext.Set<CacheItem>().FirstOrDefault(x => x.Key == request.Key);
            // Entries are served only while unexpired; an expiry equal to now already counts as
            // expired. A missing or expired entry yields default(T).
            if (item != null && (!item.ExpireDateUtc.HasValue || item.ExpireDateUtc > DateTime.UtcNow))
            {
                // With multiple content allowed, only the first JSON value in the stored text is
                // read into T.
                using (
                    var stringReader = new StringReader(item.Value)
                    )
                using (
                    var jsonReader = new JsonTextReader(stringReader)
                    {
                        SupportMultipleContent = true
                    }
                    )
                {
                    return new JsonSerializer().Deserialize<T>(jsonReader);
                }
            }

            // For a value type this hides a cached zero: a stored 0 for T int and a miss both
            // return 0.
            return default(T);
        }
    }
}
