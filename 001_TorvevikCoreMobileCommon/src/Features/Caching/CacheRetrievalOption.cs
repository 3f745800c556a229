namespace Torvevik.Core.Mobile.Common.Features.Caching
{
    /// <summary>
    /// Tells a query whether a cached result may be served in place of a network call.
    /// </summary>
    public enum CacheRetrievalOption
    {
        Never,
        Always,
        OnlyWhenOffline
    }
}
