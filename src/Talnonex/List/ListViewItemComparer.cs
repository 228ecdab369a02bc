using System.Collections;
using System.Windows.Forms;

namespace Talnonex.List
{
    /// <summary>
    /// What the file open dialog's list shows; it starts with the storage areas.
    /// </summary>
    public enum ListViewModes
    {
        StorageArea,
        DataTypes,
    }

    /// <summary>
    /// Orders list view items by the text of one column, ascending or descending.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private readonly int m_Column;
        private readonly SortOrder m_Order;

        public ListViewItemComparer(int column, SortOrder order)
        {
            m_Column = column;
            m_Order = order;
        }

        public int Compare(object x, object y)
        {
            int result = string.Compare(ColumnText((ListViewItem)x), ColumnText((ListViewItem)y));
            return m_Order == SortOrder.Descending ? -result : result;
        }

        private string ColumnText(ListViewItem item)
        {
            return m_Column < item.SubItems.Count ? item.SubItems[m_Column].Text : string.Empty;
        }
    }
}
