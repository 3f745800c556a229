/*
 * Command to save a tenant's settings, answered with a TenantDto. It carries the tenant name,
 * three callback URLs, and switches for email, custom reporting, offline support and logo use on
 * reports. It also carries photo and video MediaQuality, a user count and PEClientId.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Tracking;
using Torvevik.Core.Common.Validation;
using Spotter.Common.QuestionMedia;

namespace Spotter.Common.Tenants
{
    public class SaveTenantCommand : ICommand<TenantDto>
    {
        /// <summary>
        /// Only Id is nullable, so the other settings always hold a value; an unset bool reads
        /// false and an unset number reads 0.
        /// </summary>
        public int? Id { get; set; }
        public string Name { get; set; }
        public string InspectionCallbackUrl { get; set; }
        public string UserFilterCallbackUrl { get; set; }
        public string InspectionFilterCallbackUrl { get; set; }
        public bool EmailDisabled { get; set; }
        public bool HasCustomReporting { get; set; }
        public bool HasOfflineSupport { get; set; }
        public bool ShouldUseLogoOnReport { get; set; }
        public MediaQuality PhotoQuality { get; set; }
        public MediaQuality VideoQuality { get; set; }
        public int NumberOfUsers { get; set; }
        public int PEClientId { get; set; }
    }
}
