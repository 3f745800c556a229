/*
 * Default primary and secondary colors as hex strings, the form PrimaryColorHex and
 * SecondaryColorHex hold.
 */
namespace Spotter.Common.Tenants
{
    public static class ConfigurationColors
    {
        public const string Primary = "#2f5293";

        public const string Secondary = "#e8a434";
    }
}
