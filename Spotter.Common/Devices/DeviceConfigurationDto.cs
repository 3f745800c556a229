/*
 * Settings sent to a device: tenant branding through IConfigurationDto as three logo paths and two
 * color hex strings, photo and video quality, login and location switches, three callback URLs,
 * link state, a friendly name and an optional update.
 */
using Spotter.Common.QuestionMedia;
using Spotter.Common.Tenants;
using Spotter.Common.Updates;

namespace Spotter.Common.Devices
{
    public class DeviceConfigurationDto : IConfigurationDto
    {
        public int TenantId { get; set; }
        public string LogoPath { get; set; }
        public string SmallLogoPath { get; set; }
        public string ReportLogoPath { get; set; }
        
        public string PrimaryColorHex { get; set; }
        public string SecondaryColorHex { get; set; }

        /// <summary>
        /// MediaQuality aliases Fast, Good and Best share values with Medium, High and Original, so
        /// either name sets the same quality.
        /// </summary>
        public MediaQuality PhotoQuality { get; set; }
        public MediaQuality VideoQuality { get; set; }

        public bool LoginDropdownEnabled { get; set; }

        public bool ShouldTrackLocation { get; set; }
        
        /// <summary>
        /// The three callback URLs are plain strings with no format enforced here.
        /// </summary>
        public string InspectionCallbackUrl { get; set; }
        public string UserFilterCallbackUrl { get; set; }
        public string InspectionFilterCallbackUrl { get; set; }

        public bool IsLinked { get; set; }

        public string FriendlyName { get; set; }

        /// <summary>
        /// Update has no initializer, so it is null unless set.
        /// </summary>
        public UpdateDto Update { get; set; }
    }
}
