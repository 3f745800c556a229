namespace Torvevik.Core.Mobile.Common.PlatformServices
{
    /// <summary>
    /// Text values kept on the device across restarts. A missing key reads as null; callers
    /// format and parse the values themselves.
    /// </summary>
    public interface IKeyValueStorageService
    {
        string GetByKey(string key);
        void Store(string key, string value);
        void Delete(string key);
    }
}
