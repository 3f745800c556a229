/*
 * Carries one device's diagnostic details as a plain data holder, which SendDiagnosticInfoCommand
 * wraps to send them.
 */
namespace Spotter.Common.Diagnostics
{
    public class DiagnosticInfoDto
    {
        public string Username { get; set; }
        public int TenantId { get; set; }
        public string OsVersion { get; set; }
        public string AppVersion { get; set; }
        public string ApiUrl { get; set; }
        public string DeviceKey { get; set; }
        public string FriendlyName { get; set; }
    }
}
