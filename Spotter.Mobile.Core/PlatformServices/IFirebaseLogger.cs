/*
 * Declares the same error and tracking methods as IRollingInsightsLogger, without extending
 * ILogger.
 */
namespace Spotter.Mobile.Core.PlatformServices
{
    using System.Collections.Generic;

    public interface IFirebaseLogger
    {
        void LogError(string error);
        void Track(string item, string key = null, string value = null);
        void Track(string item, IDictionary<string, string> variables);
    }
}
