namespace Torvevik.Core.Mobile.Common.PlatformServices
{
    /// <summary>
    /// The platform environment; imported by name only, nothing reads it.
    /// </summary>
    public static class Environment
    {
    }
}
