/*
 * Decides whether a configured API host can be reached by combining Android's active-network state
 * with a one-packet ping run as a separate process, and reports whether the connection is carrier
 * data, Wi-Fi or none. Configure must run first: it stores the host, sets Enabled and, through
 * InternetConnectionStatus, registers a connectivity-change receiver once. Each later broadcast
 * reaches OnChanged, which queues a host check and publishes an online or offline message through
 * the injected messenger.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.Messages;
using Torvevik.Core.Mobile.Common.Network;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Torvevik.Core.Mobile.Droid.Configuration;
using Torvevik.Core.Mobile.Droid.PlatformComponents;
using Java.Lang;
using Runtime = Java.Lang.Runtime;

public class Reachability : IReachability
{
    bool isOnline;
    string hostName;
    readonly IMessenger messenger;
    private NetworkStatusBroadcastReceiver broadcastReceiver;
    /// <summary>
    /// Tail of the chain of host checks; it starts as an already finished task, so the first queued
    /// check can begin at once, and each broadcast appends its check after the previous one.
    /// </summary>
    private Task<bool> check = Task.FromResult(false);

    static ConnectivityManager ConnectivityManager
    {
        // Looked up from the application context on every access rather than cached.
        get { return (ConnectivityManager) AppState.Application.GetSystemService(Context.ConnectivityService); }
    }

    public Reachability(IMessenger messenger)
    {
        this.messenger = messenger;
    }

    public bool Enabled { get; set; }

    public bool CanReachHost()
    {
        return CanReachHostInternal();
    }

    bool CanReachHostInternal()
    {
        // Before Configure has supplied a host, or when it was given an empty one, the host counts
        // as unreachable and no ping runs.
        if (string.IsNullOrEmpty(this.hostName))
            return false;
        NetworkInfo activeNetworkInfo = ConnectivityManager.ActiveNetworkInfo;
        bool isHostReachable = IsHostReachable();
        // The non-short-circuit & changes nothing: the ping in IsHostReachable has already
        // run above, even when there is no active or connected network.
        return (activeNetworkInfo != null && activeNetworkInfo.IsConnected) & isHostReachable;
    }

    bool IsHostReachable()
    {
        // An exit code of 0 means a reply arrived; WaitFor blocks the calling thread until ping
        // ends, and the finally destroys the process even if waiting throws.
        var process = Runtime.GetRuntime().Exec(new[] { "ping", "-c", "1", this.hostName });
        try
        {
            return process.WaitFor() == 0;
        }
        finally
        {
            process.Destroy();
        }
    }

    public void Configure(string apiHost)
    {
        Enabled = true;
        hostName = apiHost;
        isOnline = CanReachHostInternal();

        InternetConnectionStatus();
    }

    public NetworkStatus InternetConnectionStatus()
    {
        if (broadcastReceiver == null)
        {
            broadcastReceiver = new NetworkStatusBroadcastReceiver();
            broadcastReceiver.ConnectionStatusChanged += OnChanged;
            AppState.Application.RegisterReceiver(broadcastReceiver, new IntentFilter("android.net.conn.CONNECTIVITY_CHANGE"));
        }

        // Mobile data is checked before Wi-Fi, so with both connected the result is
        // ReachableViaCarrierDataNetwork; a null NetworkInfo counts as not connected.
        var networkInfo = ConnectivityManager.GetNetworkInfo(ConnectivityType.Mobile);
        if (networkInfo != null && networkInfo.IsConnected)
            return NetworkStatus.ReachableViaCarrierDataNetwork;

        networkInfo = ConnectivityManager.GetNetworkInfo(ConnectivityType.Wifi);
        if (networkInfo != null && networkInfo.IsConnected)
            return NetworkStatus.ReachableViaWiFiNetwork;

        return NetworkStatus.NotReachable;
    }

    public async void OnChanged(object sender, EventArgs e)
    {
        // Broadcasts arriving while Enabled is false are ignored.
        if (!Enabled)
        {
            return;
        }

        // Every change broadcast publishes either an online or an offline message, even if the
        // state did not change. The check pings, so it runs off the main thread, one broadcast after
        // the other, and the message is published back on the main thread.
        var reachable = check = check.ContinueWith(t => CanReachHostInternal(), TaskScheduler.Default);
        if (await reachable)
        {
            isOnline = true;
            messenger.Publish<DeviceOnlineMessage>();
        }
        else
        {
            isOnline = false;
            messenger.Publish<DeviceOfflineMessage>();
        }
    }
}
