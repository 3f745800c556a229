/*
 * Extends ILogger with error logging and event tracking; an event carries either one optional key
 * and value or a dictionary of variables.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Torvevik.Core.Mobile.Common.Logger;

namespace Spotter.Mobile.Core.Features.Logging
{
    public interface IRollingInsightsLogger : ILogger
    {
        void LogError(string error);
        void Track(string item, string key = null, string value = null);
        void Track(string item, IDictionary<string, string> variables);
    }
}
