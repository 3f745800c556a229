// Stands in for the Syncfusion.Licensing package. Nothing here is licensed: the key is not read, checked or
// kept, and no Syncfusion control exists on this device for it to unlock.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
