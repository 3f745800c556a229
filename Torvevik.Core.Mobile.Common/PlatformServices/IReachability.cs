namespace Torvevik.Core.Mobile.Common.PlatformServices
{
    /// <summary>
    /// Whether the API host answers; CanReachHost may block while it checks.
    /// </summary>
    public interface IReachability
    {
        bool CanReachHost();
        void Configure(string apiHost);
    }
}
