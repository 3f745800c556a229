// Stands in for App Center's SDK (Microsoft.AppCenter, Microsoft.AppCenter.Analytics,
// Microsoft.AppCenter.Crashes). The analytics and crash service is not rebuilt: events are written
// to System.Diagnostics.Trace instead of being sent.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// The app secret is ignored and no service starts; App Center's Start uses the secret to
        /// configure the SDK before starting the given services.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            Trace.WriteLine("[AppCenter] Start: " + string.Join(", ", services.Select(x => x.Name)));
        }

        internal static string Format(IDictionary<string, string> properties)
        {
            return properties == null ? string.Empty : string.Join(", ", properties.Select(x => x.Key + "=" + x.Value));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Trace.WriteLine("[AppCenter] Event " + name + ": " + AppCenter.Format(properties));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Trace.WriteLine("[AppCenter] Error " + exception.Message + ": " + AppCenter.Format(properties));
        }
    }
}
