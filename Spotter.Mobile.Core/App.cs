/*
 * Holds process-wide state and platform hooks for the shared mobile code. Configure must run
 * first: it stores the storage service, the platform callbacks and the type resolver in static
 * fields that every other member reads. Online state comes from one reachability check and is then
 * updated by messenger subscriptions. The signed-in user is tracked through the ApiKey and UserId
 * storage entries, which Logout clears before calling back into the platform.
 */
using System;
using System.Collections.Generic;
using Torvevik.Core.Common.PubSub;
using Torvevik.Core.Mobile.Common.Messages;
using Torvevik.Core.Mobile.Common.PlatformServices;
using Spotter.Common.InspectionTree;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Location;
using Spotter.Mobile.Core.Features.Logging;

/// <summary>
/// The app's shared state and services, set up once by Configure when the platform app starts.
/// </summary>
public static class App
{
    /// <summary>
    /// Read by IsLoggedIn and Logout; null until Configure runs, so calling either earlier throws a
    /// NullReferenceException.
    /// </summary>
    private static IKeyValueStorageService storageService;
    /// <summary>
    /// Backs Resolve, whose result is cast to the requested type, so the function must return an
    /// instance of that type.
    /// </summary>
    private static Func<Type, object> getInstance;
    private static Action logoutAction;
    private static Action openSettingsAction;
    private static Action enableWakeLockAction;
    private static Action disableWakeLockAction;
    /// <summary>
    /// Written from the messenger callbacks and read through IsOnline; volatile so each read sees
    /// the latest write without a lock.
    /// </summary>
    private static volatile bool isOnline;

    /// <summary>
    /// IsOnline starts from one reachability check and then follows the online and offline
    /// messages; UserId is restored from storage.
    /// </summary>
    public static void Configure(
        IReachability reachability,
        IRollingInsightsLogger logger,
        IKeyValueStorageService storageService,
        IMessenger messenger,
        Action logoutAction,
        Action openSettingsAction,
        Action enableWakeLockAction,
        Action disableWakeLockAction,
        Func<Type, object> getInstance,
        string platform,
        string environment)
    {
        App.storageService = storageService;
        App.logoutAction = logoutAction;
        App.openSettingsAction = openSettingsAction;
        App.enableWakeLockAction = enableWakeLockAction;
        App.disableWakeLockAction = disableWakeLockAction;
        App.getInstance = getInstance;
        Logger = logger;
        Platform = platform;
        Environment = environment;

        // The subscriptions are registered before the reachability check, so every later online or
        // offline message overrides the initial snapshot.
        messenger.Subscribe<DeviceOnlineMessage>(typeof(App), m => isOnline = true);
        messenger.Subscribe<DeviceOfflineMessage>(typeof(App), m => isOnline = false);
        isOnline = reachability.CanReachHost();

        int userId;
        // A missing or non-numeric value gives 0, the same value Logout sets; a stored "42" gives
        // 42, while null fails TryParse and gives 0.
        UserId = int.TryParse(storageService.GetByKey("UserId"), out userId) ? userId : 0;
    }

    public static bool IsOnline
    {
        get { return isOnline; }
    }

    public static IRollingInsightsLogger Logger { get; private set; }

    public static string Platform { get; private set; }

    public static string Environment { get; private set; }

    public static Guid DeviceKey { get; set; }

    public static int UserId { get; set; }

    public static Inspection CurrentInspection { get; set; }

    public static List<MultipleChoiceEndpointList> DalLists { get; set; }

    public static LocationManager LocationManager
    {
        // Resolved on every access and not cached here.
        get { return Resolve<LocationManager>(); }
    }

    public static T Resolve<T>()
    {
        // Another type makes the cast throw InvalidCastException; before Configure, getInstance is
        // null and this throws NullReferenceException.
        return (T)getInstance(typeof(T));
    }

    /// <summary>
    /// Signed in while an API key is stored.
    /// </summary>
    public static bool IsLoggedIn()
    {
        // Only presence counts; the stored timeout entry is not checked here.
        return !string.IsNullOrEmpty(storageService.GetByKey("ApiKey"));
    }

    /// <summary>
    /// Forgets the signed-in user's key, password and id, then hands over to the platform.
    /// </summary>
    public static void Logout()
    {
        // The entries are removed before the callback, so IsLoggedIn already returns false while
        // logoutAction runs.
        storageService.Delete("ApiKey");
        storageService.Delete("APIKeyTimeOut");
        storageService.Delete("Password");
        storageService.Delete("UserId");
        // Also reset in memory, because storage is read for UserId only in Configure;
        // GetInspectionsQueryHandler filters rows by this value.
        UserId = 0;

        logoutAction();
    }

    public static void OpenSettings()
    {
        openSettingsAction();
    }

    public static void EnableWakeLock()
    {
        enableWakeLockAction();
    }

    public static void DisableWakeLock()
    {
        disableWakeLockAction();
    }
}
