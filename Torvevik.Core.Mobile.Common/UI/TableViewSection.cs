/*
 * A group of items for a table view, with a header title that reads as empty rather than null. The
 * parameterless constructor starts with an empty list.
 */
using System.Collections.Generic;

namespace Torvevik.Core.Mobile.Common.UI
{
    public class TableViewSection<T>
    {
        string headerTitle;

        public TableViewSection()
        {
            Items = new List<T>();
        }

        public TableViewSection(IList<T> items)
        {
            // The list is stored as given, not copied, so a null argument leaves Items null.
            Items = items;
        }

        public IList<T> Items
        {
            get;
            set;
        }

        public string HeaderTitle
        {
            get { return headerTitle ?? string.Empty; }
            set { headerTitle = value; }
        }
    }
}
