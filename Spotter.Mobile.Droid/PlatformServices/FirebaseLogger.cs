/*
 * Implements the Firebase logger interface with empty members, so every log or track call here has
 * no effect.
 */
using System.Collections.Generic;
using Spotter.Mobile.Core.PlatformServices;

namespace Spotter.Mobile.Droid.PlatformServices
{
    public class FirebaseLogger : IFirebaseLogger
    {
        public void LogError(string error)
        {
        }

        public void Track(string item, string key = null, string value = null)
        {
        }

        public void Track(string item, IDictionary<string, string> variables)
        {
        }
    }
}
