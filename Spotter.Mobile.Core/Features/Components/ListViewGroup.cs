/*
 * Generic list section holding a header string and the items shown under it.
 */
namespace Spotter.Mobile.Core.Features.Components
{
    using System.Collections.Generic;

    public class ListViewGroup<TObject> 
        where TObject : new()
    {
        public string Header { get; set; }

        public List<TObject> Items { get; set; }
    }
}
