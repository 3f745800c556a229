namespace Torvevik.Core.Mobile.Common.PlatformServices
{
    /// <summary>
    /// Shows a message to the user without waiting for it to be dismissed; callable from any thread.
    /// </summary>
    public interface IAlertView
    {
        void Show(string title, string message, string cancelTitle = "OK", params string[] otherButtons);
        void ShowError(string message, string cancelTitle = "OK");
    }
}
