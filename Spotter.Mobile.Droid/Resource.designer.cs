#pragma warning disable 1591

namespace Spotter.Mobile.Droid
{
    /// <summary>
    ///  This class has been automatically generated based on the resources in your app for Xamarin.Android. To add more values or fix warnings, add your updated values and recompile the application.
    /// </summary>
    public partial class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
#pragma warning restore 1591
