/*
 * Keeps the latest 1000 log lines in memory, dropping the oldest first, each prefixed with local
 * time. The queue is static, so every instance shares one log, and GetLog returns a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvevik.Core.Mobile.Common.Logger
{
    public class RollingLogger : ILogger
    {
        private const int maxSize = 1000;

        private static readonly Queue<string> log = new Queue<string>();

        public void Log(string toLog)
        {
            if (log.Count >= maxSize)
            {
                log.Dequeue();
            }

            log.Enqueue(string.Format("[{0}]: {1}", DateTime.Now, toLog));
        }

        public List<string> GetLog()
        {
            return log.ToList();
        }
    }
}
