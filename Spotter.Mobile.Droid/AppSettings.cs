using System;

namespace Spotter.Mobile.Droid
{
    /// <summary>
    /// Addresses the app talks to; each comes from an environment variable and falls back to an
    /// address on this machine.
    /// </summary>
    public static class AppSettings
    {
        /// <summary>
        /// Base address of the API; ends with '/' because endpoints are appended to it.
        /// </summary>
        public static string ApiUrl => Read("SPOTTER_API_URL", "http://localhost:5080/api/");

        /// <summary>
        /// Host name pinged to tell whether the API can be reached.
        /// </summary>
        public static string ApiHost => Read("SPOTTER_API_HOST", "localhost");

        public static string ManageUserUrl => Read("SPOTTER_MANAGE_USER_URL", "http://localhost:5080/account/manage");

        public static string Auth0_Domain => Read("SPOTTER_AUTH0_DOMAIN", "localhost");

        public static string Auth0_ClientId => Read("SPOTTER_AUTH0_CLIENT_ID", "spotter-mobile");

        private static string Read(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
