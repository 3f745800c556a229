/*
 * Command carrying a CacheItem to write into the cache store, matched there by its Key.
 */
using Torvevik.Core.Common.Commands;

namespace Torvevik.Core.Mobile.Common.Features.Caching
{
    public class AddItemToCacheCommand : ICommand
    {
        public AddItemToCacheCommand(CacheItem item)
        {
            Item = item;
        }

        public CacheItem Item { get; set; }
    }
}
