using Android.Views;

namespace Torvevik.Core.Mobile.Droid.UI.ListViewAdapters
{
    /// <summary>
    /// Holds the views of one list row and fills them from the item bound to it. It is kept in the
    /// row view's Tag, so a recycled row finds its cell again.
    /// </summary>
    public abstract class BaseListViewCell<T> : Java.Lang.Object
    {
        public T CurrentItem { get; private set; }

        public abstract int GetLayoutId();

        public abstract void InitializeViewHolder(View view);

        public void BindItem(T item)
        {
            CurrentItem = item;
            OnItemBound();
        }

        protected abstract void OnItemBound();
    }
}
