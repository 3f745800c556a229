// Stands in for a phone: `dotnet run --project stubs/Launcher [-- --data FOLDER]` starts the app and reads
// device commands from standard input, one a line (see Device).
using System;
using System.IO;

namespace Launcher
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var index = Array.IndexOf(args, "--data");
            var data = index >= 0 && index + 1 < args.Length
                ? args[index + 1]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "spotter-device");
            Console.WriteLine($"device data: {Path.GetFullPath(data)}");
            Console.WriteLine("commands: screen, tap ID, type ID TEXT, pick ID POSITION, key ID enter, back, offline, online, location LAT LON [ALT], location off, camera FILE, gallery FILE, draw ID X,Y X,Y ..., wait MS, quit");
            using (var device = new Device(data, Console.Out))
            {
                device.Start();
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    device.Run(line);
                }
            }
        }
    }
}
