/*
 * Callback type that receives the newly selected item of type T.
 */
namespace Torvevik.Core.Mobile.Common.UI
{
    public delegate void SelectedItemChangedEvent<T>(T item);
}
