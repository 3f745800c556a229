/*
 * Branding members shared by configuration DTOs: three logo paths and primary and secondary color
 * hex strings; DeviceConfigurationDto implements it.
 */
namespace Spotter.Common.Tenants
{
    public interface IConfigurationDto
    {
        string LogoPath { get; set; }
        string SmallLogoPath { get; set; }
        string ReportLogoPath { get; set; }

        string PrimaryColorHex { get; set; }
        string SecondaryColorHex { get; set; }
    }
}
