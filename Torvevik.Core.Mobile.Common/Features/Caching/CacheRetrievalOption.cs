namespace Torvevik.Core.Mobile.Common.Features.Caching
{
    /// <summary>
    /// Tells a query whether a cached result may be served in place of a network call. The other
    /// names are the same three choices as callers word them; the default stays Never.
    /// </summary>
    public enum CacheRetrievalOption
    {
        Never,
        Always,
        OnlyWhenOffline,
        None = Never,
        NetworkOnly = Never,
        ForceRefreshClearRelated = Never,
        NetworkThenCache = OnlyWhenOffline,
        GetNetworkElseGetStore = OnlyWhenOffline
    }
}
