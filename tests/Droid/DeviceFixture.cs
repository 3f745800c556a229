using System;
using System.IO;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Device = Launcher.Device;
using SpotterApiServer = SpotterApi.SpotterApiServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Spotter.Tests.Droid
{
    [CollectionDefinition("Device")]
    public class DeviceCollection : ICollectionFixture<DeviceFixture>
    {
    }

    /// <summary>
    /// The API stand-in on a free local port, with the app's settings pointed at it. Each test
    /// starts the app on the device in a data folder of its own.
    /// </summary>
    public class DeviceFixture : IDisposable
    {
        public readonly SpotterApiServer Api = SpotterApiServer.Start();

        public DeviceFixture()
        {
            Environment.SetEnvironmentVariable("SPOTTER_API_URL", Api.ApiUrl);
            Environment.SetEnvironmentVariable("SPOTTER_MANAGE_USER_URL", Api.Url + "account/manage");
        }

        public static string NewFolder() => Path.Combine(Path.GetTempPath(), "spotter-device-" + Guid.NewGuid().ToString("N"));

        public static Device Start(string folder, TextWriter output = null)
        {
            var device = new Device(folder, output);
            device.Start();
            return device;
        }

        /// <summary>
        /// Types the credentials and taps Login, which asks for a tenant (or a code).
        /// </summary>
        public static void Credentials(Device device, string email, string password)
        {
            device.Run("type Login_txtUserName " + email);
            device.Run("type Login_txtPassword " + password);
            device.Run("tap Login_btnLogin");
        }

        /// <summary>
        /// Starts a device and signs in to the tenant at the given position, which opens the dashboard
        /// and its update dialog; closes that with Later unless asked to leave it open.
        /// </summary>
        public static Device SignIn(string email, string password, int tenant = 0, string folder = null, TextWriter output = null, bool later = true)
        {
            var device = Start(folder ?? NewFolder(), output);
            Credentials(device, email, password);
            device.Run("pick Login_DropDownTenants " + tenant);
            device.Run("tap Login_btnLogin");
            if (later)
            {
                Assert.Contains("[dialog UpdateFragment]", device.Screen());
                device.Run("tap btnLater");
            }

            return device;
        }

        /// <summary>
        /// Picks the dashboard's template at that position, taps Inspect, names the inspection and
        /// taps Begin, which opens it.
        /// </summary>
        public static Device Begin(Device device, int template, string name)
        {
            device.Run("pick lstTemplates " + template);
            device.Run("tap btnInspect");
            device.Run("type txtName " + name);
            device.Run("tap btnBegin");
            return device;
        }

        /// <summary>
        /// Gives the sync manager a moment to start, then waits until it has nothing left to sync.
        /// </summary>
        public static void WaitForSync(Device device)
        {
            device.Run("wait 300");
            for (var i = 0; i < 100 && App.Resolve<IInspectionSyncManager>().IsSyncing; i++)
            {
                device.Run("wait 100");
            }
        }

        public void Dispose()
        {
            Api.Dispose();
        }
    }
}
