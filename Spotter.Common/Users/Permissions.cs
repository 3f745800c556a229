/*
 * Permission and role names as string constants matched by their text; being const, their values
 * are compiled into referencing assemblies, which must be rebuilt after a change. Permissions
 * groups names into Manage and View sets, and every View name has a Manage counterpart for the
 * same area, while Manage adds AddDevices. Roles lists four role names.
 */
namespace Spotter.Common.Users
{
    public static class Permissions
    {
        /// <summary>
        /// GlobalAdmin has the same text as Roles.GlobalAdmin, so one string can match both a
        /// permission and a role.
        /// </summary>
        public const string GlobalAdmin = "Global Admin";

        public const string AccessApp = "Access App";
        public const string AccessAdminPortal = "Access Admin Portal";

        #region "Manage"
        public const string ManageConfiguration = "Manage Configuration";

        /// <summary>
        /// AddDevices is a separate string from ManageDevices, so a check against one does not
        /// match the other.
        /// </summary>
        public const string AddDevices = "Add Devices";
        public const string ManageDevices = "Manage Devices";
    
        public const string ManageUsers = "Manage Users";

        public const string ManageQuestions = "Manage Questions";
        public const string ManageQuestionMedia = "Manage Question Media";
        public const string ManageCategories = "Manage Categories";

        public const string ManageTemplates = "Manage Templates";
        public const string ManageTemplateCategories = "Manage Template Categories";

        public const string ManageInspections = "Manage Inspections";
        public const string ManageInspectionCategories = "Manage Inspection Categories";

        public const string ManagePlatforms = "Manage Platforms";
        public const string ManageUpdates = "Manage Updates";

        public const string ManageAnnouncements = "Manage Announcements";

        public const string ManageReportTemplates = "Manage Report Templates";
        #endregion

        #region "View"
        /// <summary>
        /// Each View name below pairs with the Manage name above for the same area.
        /// </summary>
        public const string ViewConfiguration = "View Configuration";

        public const string ViewDevices = "View Devices";

        public const string ViewUsers = "View Users";

        public const string ViewQuestions = "View Questions";
        public const string ViewQuestionMedia = "View Question Media";
        public const string ViewCategories = "View Categories";

        public const string ViewTemplates = "View Templates";
        public const string ViewTemplateCategories = "View Template Categories";

        public const string ViewInspections = "View Inspections";
        public const string ViewInspectionCategories = "View Inspection Categories";

        public const string ViewPlatforms = "View Platforms";
        public const string ViewUpdates = "View Updates";

        public const string ViewAnnouncements = "View Announcements";

        public const string ViewReportTemplates = "View Report Templates";
        #endregion
    }

    /// <summary>
    /// Four role names; TenantAdmin's text is "Admin" and ApiUser's is "Api User", so lookups by
    /// text must use these values, not the constant names.
    /// </summary>
    public static class Roles
    {
        public const string GlobalAdmin = "Global Admin";
        public const string TenantAdmin = "Admin";
        public const string Inspector = "Inspector";
        public const string ApiUser = "Api User";
    }
}
