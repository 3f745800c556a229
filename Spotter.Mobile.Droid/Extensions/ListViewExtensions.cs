/*
 * Sets a ListView's height to the sum of its rows plus dividers, so the whole list is laid out at
 * full size.
 */
using System;
using Android.Widget;

namespace Spotter.Mobile.Droid.Extensions
{
    public static class ListViewExtensions
    {
        public static void SetListViewHeightBasedOnChildren(this ListView listView)
        {
            var listAdapter = listView.Adapter;

            if (listAdapter == null)
            {
                return;
            }

            var totalHeight = 0;

            for (var i = 0; i < listAdapter.Count; i++)
            {
                var listItem = listAdapter.GetView(i, null, listView);
                // Measure(0, 0) passes unspecified specs, so each row reports its natural height.
                listItem.Measure(0, 0);
                totalHeight += listItem.MeasuredHeight;
            }

            var layoutParams = listView.LayoutParameters;

            // For 3 rows of 40 and a divider of 2 this gives 120 + 2 × 2 = 124; an empty list gets
            // 0.
            layoutParams.Height = totalHeight + (listView.DividerHeight * Math.Max(0, listAdapter.Count - 1));

            listView.LayoutParameters = layoutParams;
            listView.RequestLayout();
        }
    }
}
