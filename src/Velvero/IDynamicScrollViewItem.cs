using UnityEngine;

namespace Velvero
{
    /// <summary>
    /// Implemented by items in a dynamic scroll view; onUpdateItem gets the data index the item now
    /// shows.
    /// </summary>
    public interface IDynamicScrollViewItem
    {
        void onUpdateItem(int index);
    }
}
