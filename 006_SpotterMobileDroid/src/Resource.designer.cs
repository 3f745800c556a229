#pragma warning disable 1591

namespace Spotter.Mobile.Droid
{
    /// <summary>
    ///  This class has been automatically generated based on the resources in your app for Xamarin.Android. To add more values or fix warnings, add your updated values and recompile the application.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.1.111")]
    public partial class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
#pragma warning restore 1591
