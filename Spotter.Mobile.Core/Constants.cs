/// <summary>
/// String constants for storage keys, the names of the Media and PDFs directories, and the
/// templates file name. The value, not the member name, is the text callers use, so renaming a
/// member changes nothing at run time. Changing a StorageKeys value means anything saved under the
/// old text is no longer found under the new key.
/// </summary>
public static class StorageKeys
{
    public const string ApiKey = "ApiKey";
    public const string UserEmailAddress = "UserEmailAddress";
    public const string PEUserEmailAddress = "PEUserEmailAddress";
    public const string Password = "Password";
    public const string APIKeyTimeOut = "APIKeyTimeOut";
    public const string UserName = "UserName";
    public const string UserRoles = "UserRoles";
    public const string PrimaryColorHex = "PrimaryColorHex";
    public const string SecondaryColorHex = "SecondaryColorHex";
    public const string LogoPath = "LogoPath";
    public const string SmallLogoPath = "SmallLogoPath";
    public const string DeviceKey = "DeviceKey";
    public const string IsLinked = "IsLinked";
    public const string FriendlyName = "FriendlyName";
    public const string LoginDropdownEnabled = "LoginDropdownEnabled";
    public const string TenantId = "TenantId";
    public const string AutoSyncEnabled = "AutoSyncEnabled";
    public const string IsLoggedIn = "IsLoggedIn";
    public const string UserId = "UserId";
    public const string ShouldTrackLocation = "ShouldTrackLocation";
    public const string PhotoQuality = "PhotoQuality";
    public const string VideoQuality = "VideoQuality";
    public const string HeaderInProgressExpanded = "HeaderInProgressExpanded";
    public const string HeaderSubmittedExpanded = "HeaderSubmittedExpanded";
    public const string HeaderSyncedExpanded = "HeaderSyncedExpanded";
    /// <summary>
    /// The key text has a lower-case "to", unlike the member name; code that builds a key from the
    /// member name would not match it.
    /// </summary>
    public const string HeaderRoutedToMeExpanded = "HeaderRoutedtoMeExpanded";
    public const string HeaderEnRouteExpanded = "HeaderEnRouteExpanded";
}

/// <summary>
/// SaveInspectionReportCommandHandler passes PDFs as the folder when it saves a downloaded report.
/// </summary>
public static class FileDirectories
{
    public const string Media = "Media";
    public const string PDFs = "PDFs";
}

public static class FileNames
{
    public const string Templates = "templates.json";
}
