/*
 * Adds a confirmation dialog to IAlertView: each dictionary entry pairs a button text with its
 * action, beside a separate cancel button and action.
 */
namespace Spotter.Mobile.Core.PlatformServices
{
    using System;
    using System.Collections.Generic;
    using Torvevik.Core.Mobile.Common.PlatformServices;

    public interface IConfirmableAlertView : IAlertView
    {
        void ShowConfirm(string message, Dictionary<string, Action> actions = null, string title = "Are You Sure?", string cancelTitle = "No", Action cancelAction = null);
    }
}
