/*
 * Reads a stored flag: a missing or empty value counts as false, otherwise Convert.ToBoolean
 * parses it, accepting only true or false text and throwing on anything else.
 */
using System;
using Torvevik.Core.Mobile.Common.PlatformServices;

namespace Spotter.Mobile.Core.Extensions
{
    public static class IKeyValueStorageServiceExtensions
    {
        public static bool KeyIsTrue(this IKeyValueStorageService storageService, string key)
        {
            var result = storageService.GetByKey(key);
            return !string.IsNullOrEmpty(result) && Convert.ToBoolean(result);
        }
    }
}
