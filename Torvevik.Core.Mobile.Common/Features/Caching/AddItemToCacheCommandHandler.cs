/*
 * Upserts a cache entry by Key: it reads the cache snapshot, reuses the stored row whose Key
 * matches or starts a new one, then copies value and expiry and stamps the UTC write time.
 */
using System;
using System.Linq;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Mobile.Common.Data;

namespace Torvevik.Core.Mobile.Common.Features.Caching
{
    public class AddItemToCacheCommandHandler : ICommandHandler<AddItemToCacheCommand>
    {
        private readonly ICacheContext cacheContext;

        public AddItemToCacheCommandHandler(ICacheContext cacheContext)
        {
            this.cacheContext = cacheContext;
        }

        public CommandResultBase Execute(AddItemToCacheCommand request)
        {
            // Matching on Key rather than Id keeps Key unique and ignores the incoming item's Id;
            // a new row keeps Id 0, so Save inserts it.
            var item = cacheContext.Set<CacheItem>().FirstOrDefault(x => x.Key == request.Item.Key);
            if (item == null)
            {
                item = new CacheItem
                {
                    Key = request.Item.Key
                };
            }

            item.Value = request.Item.Value;
            item.InsertDateUtc = DateTime.UtcNow;
            item.ExpireDateUtc = request.Item.ExpireDateUtc;
            cacheContext.Save(item);

            return new CommandResultBase();
        }
    }
}
