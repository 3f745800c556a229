using System;
using System.IO;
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

        public void Dispose()
        {
            Api.Dispose();
        }
    }
}
