/*
 * Extends the rolling logger so every call first writes to the local rolling log, then forwards to
 * remote services only when App.IsOnline is true. Any exception from the remote step is caught and
 * dropped, so a failed upload never escapes a logging call. LogError sends the text as a
 * crash-reporting error tagged with the stored user id and email, plus a Firebase error. The Track
 * overloads format a local line and pass the same data to the Firebase logger.
 */
using System;
using System.Collections.Generic;
using Torvevik.Core.Common;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Torvevik.Core.Mobile.Common.Logger;
using Torvevik.Core.Mobile.Common;
using Spotter.Mobile.Core.PlatformServices;

namespace Spotter.Mobile.Core.Features.Logging
{
    public class RollingInsightsLogger : RollingLogger, IRollingInsightsLogger
    {
        private readonly IKeyValueStorageService storageService;
        private readonly IFirebaseLogger firebaseLogger;

        public RollingInsightsLogger(IKeyValueStorageService storageService, IFirebaseLogger firebaseLogger)
		{
			this.storageService = storageService;
			this.firebaseLogger = firebaseLogger;
		}

        /// <summary>
        /// User id and email are read from storage on every call; they go only to the crash report,
        /// not into the local log line.
        /// </summary>
        public void LogError(string error)
        {
            var userId = storageService.GetByKey("UserId");
            var email = storageService.GetByKey("UserEmailAddress");

            var crashVariables = new Dictionary<string, string>
            {
                { "UserID", userId},
                { "Email", email },
            };

			// The local log is written before the online check, so errors are kept locally even
			// offline.
			Log(error);

			if (App.IsOnline)
			{
				try
				{
                    Crashes.TrackError(new Exception(error), crashVariables);
					firebaseLogger.LogError(error);
				}
				catch (Exception)
				{

				}
			}
		}

        public void Track(string item, string key = null, string value = null)
        {
            // Null key and value become empty strings, so the branches below test only emptiness
            // and the Firebase tracker never receives null.
            if (key == null)
                key = string.Empty;

            if (value == null)
                value = string.Empty;

			// The line varies with which parts are present, e.g. Track("Sync", "count", null) logs
			// "[Tracking] Sync, Key: count".
			if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
			{
				Log(string.Format("[Tracking] {0} Key: {1}, Value: {2}", item, key, value));
			}
			else if (!string.IsNullOrEmpty(key) && string.IsNullOrEmpty(value))
			{
				Log(string.Format("[Tracking] {0}, Key: {1}", item, key));
			}
			else if (string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
			{
				Log(string.Format("[Tracking] {0}, Value: {1}", item, value));
			}
			else
			{
				Log(string.Format("[Tracking] {0}", item));
			}

			if (App.IsOnline)
			{
				try
				{
					firebaseLogger.Track(item, key, value);
				}
				catch (Exception)
				{

				}
			}
		}

        /// <summary>
        /// Logs the item line, then one line per dictionary entry; a null dictionary throws at the
        /// foreach after the item line is written.
        /// </summary>
        public void Track(string item, IDictionary<string, string> variables)
        {
			Log(string.Format("[Tracking] {0}", item));

			foreach (var property in variables)
			{
				Log(string.Format("[Tracking] Key: {0}, Value: {1}", property.Key, property.Value));
			}

			if (App.IsOnline)
			{
				try
				{
					firebaseLogger.Track(item, variables);
				}
				catch (Exception)
				{

				}
			}
        }
    }
}
