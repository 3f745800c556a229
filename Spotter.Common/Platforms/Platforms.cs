/*
 * Platform names as string constants for iOS, Android and the Portal.
 */
namespace Spotter.Common.Platforms
{
    public static class Platforms
    {
        public const string iOS = "iOS";
        public const string Android = "Android";
        public const string Portal = "Portal";
    }
}
