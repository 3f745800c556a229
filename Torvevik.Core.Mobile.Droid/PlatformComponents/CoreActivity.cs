/*
 * Base activity that tracks which activity is in front, with helpers that start activities by type
 * and subscribe to messenger messages.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using SimpleInjector;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Droid.Configuration;

namespace Torvevik.Core.Mobile.Droid.PlatformComponents
{
    /// <summary>
    /// Keeps AppState.CurrentActivity on the activity in front, and starts activities and message
    /// subscriptions for its subclasses.
    /// </summary>
    public class CoreActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            AppState.CurrentActivity = this;
            base.OnCreate(savedInstanceState);
        }

        protected override void OnResume()
        {
            // This is reset on resume too, because an activity coming back to the front gets
            // OnResume but not OnCreate.
            AppState.CurrentActivity = this;
            base.OnResume();
        }

        protected void LaunchIntent<TActivity>() where TActivity : Activity
        {
            StartActivity(new Intent(this, typeof(TActivity)));
        }

        protected void Subscribe<TMessage>(Action<TMessage> handler)
        {
            // This needs AppState.Container to be set by CoreAndroidConfiguration.Configure first,
            // and the activity itself is registered as the subscriber.
            AppState.Container.GetInstance<IMessenger>().Subscribe(this, handler);
        }
    }
}
