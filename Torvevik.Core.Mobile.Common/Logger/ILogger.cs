/*
 * Contract for appending log lines and reading back the retained lines.
 */
using System.Collections.Generic;

namespace Torvevik.Core.Mobile.Common.Logger
{
    public interface ILogger
    {
        void Log(string toLog);
        List<string> GetLog();
    }
}
